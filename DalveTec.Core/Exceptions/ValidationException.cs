/*
 * An exception type implementing IDalveTecException, thrown by the guard helpers of ObjectExtension
 * when a value fails its check.
 */
using System;

namespace DalveTec.Core.Exceptions
{
    public class ValidationException : Exception, IDalveTecException
    {
        public ValidationException(string message) : base(message) { }
    }
}
