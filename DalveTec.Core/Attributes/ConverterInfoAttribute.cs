using System;

namespace DalveTec.Core.Attributes {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ConverterInfoAttribute : Attribute {
        public Type FromType { get; set; }
        public Type ToType { get; set; }

        /// <summary>
        /// Marks a class as a converter and gives info about what types convert between.
        /// </summary>
        public ConverterInfoAttribute(Type fromType, Type toType)
        {
            FromType = fromType;
            ToType = toType;
        }
    }
}
