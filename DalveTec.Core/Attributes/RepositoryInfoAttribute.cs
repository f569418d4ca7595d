/*
 * Tags a class, once and not inherited by subclasses, with whether it is a general or custom
 * repository and which ApplicationDataTypes data-access kind it uses.
 */
using System;

namespace DalveTec.Core.Attributes {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class RepositoryInfoAttribute : Attribute {
        public RepositoryTypes RepositoryType { get; set; }
        public ApplicationDataTypes DataType { get; set; }

        public RepositoryInfoAttribute(RepositoryTypes repositoryType, ApplicationDataTypes dataType)
        {
            RepositoryType = repositoryType;
            DataType = dataType;
        }
    }
}
