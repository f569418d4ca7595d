/*
 * An exception type implementing IDalveTecException; the params constructor builds its message
 * with string.Format, and the other constructors pass their arguments straight to Exception.
 */
using System;

namespace DalveTec.Core.Exceptions
{
    public class ServiceAdaptorException : Exception, IDalveTecException
    {
        public ServiceAdaptorException(string message, params object[] args) : base(string.Format(message, args)) { }

        public ServiceAdaptorException(string message) : base(message) { }

        public ServiceAdaptorException(string message, Exception innerException) : base(message, innerException) { }

        public ServiceAdaptorException() { }
    }
}
