/*
 * Numbers the data-access kinds a context or repository can declare, each with StringValue display
 * text.
 */
using DalveTec.Core.Enums;
using System;

namespace DalveTec.Core.Attributes {
    public enum ApplicationDataTypes
    {
        [StringValue("ADO.NET")]
        Ado = 0,
        [StringValue("Memory")]
        Memory = 1,
        [StringValue("Entity Framework")]
        EF = 2,
        [StringValue("Dapper")]
        Dapper = 3
    }
}
