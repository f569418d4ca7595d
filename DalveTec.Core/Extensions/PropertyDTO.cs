/*
 * Holds one property's name, value and type details for database storage. When serialized to XML,
 * Name, ValueType and Nullable become attributes and Value a nillable element, while the runtime
 * Type and the IsPrimitive flag are left out.
 */
using System;
using System.Xml.Serialization;
namespace DalveTec.Core.Extensions
{
    [Serializable]
    public class PropertyDTO:IPropertyDTO
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// In an serialization process, This property's Value must be an primitive .NET Type.
        /// <Remarks>Primitive .NET Type is int,short,string,decimal and more</Remarks>
        /// </summary>
        [XmlElement(IsNullable=true)]
        public object Value { get; set; }

        [XmlAttribute]
        public string ValueType { get; set; }

        [XmlIgnore]
        public Type ValueTypeOf { get; set; }

        [XmlAttribute]
        public bool Nullable { get; set; }

        [XmlIgnore]
        public bool IsPrimitive { get; set; }

        public override string ToString()
        {
            // Example: a nullable Int32 property Age gives "Age [Int32] [Nullable]", and a
            // non-nullable one ends in "[]".
            return string.Format("{0} [{1}] [{2}]", Name, ValueType, (this.Nullable ? "Nullable" : ""));
        }
    }
}
