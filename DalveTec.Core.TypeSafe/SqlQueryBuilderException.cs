/*
 * An exception type implementing IDalveTecException, thrown while a query is built; its message is
 * built with string.Format.
 */
using System;
using DalveTec.Core.Exceptions;

namespace DalveTec.Core.TypeSafe
{
    public class SqlQueryBuilderException : Exception, IDalveTecException
    {
        public SqlQueryBuilderException(string message, params object[] args) : base(string.Format(message, args)) { }
    }
}
