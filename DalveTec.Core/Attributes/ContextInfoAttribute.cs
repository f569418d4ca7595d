/*
 * Tags a class, once and not inherited by subclasses, with the ApplicationDataTypes value naming
 * the data-access kind it uses.
 */
using DalveTec.Core.Attributes;
using System;

namespace DalveTec.Core.Attributes {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ContextInfoAttribute : Attribute {
        public ApplicationDataTypes DataType { get; set; }

        public ContextInfoAttribute(ApplicationDataTypes dataType)
        {
            DataType = dataType;
        }
    }
}
