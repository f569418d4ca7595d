/*
 * Carries a property as data: its name, nullability, value, and type as both text and Type.
 */
using System;

namespace DalveTec.Core.Extensions {
    public interface IPropertyDTO {
        string Name { get; set; }
        bool Nullable { get; set; }
        object Value { get; set; }
        string ValueType { get; set; }
        Type ValueTypeOf { get; set; }
    }
}
