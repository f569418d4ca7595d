/*
 * Numbers the runtime environments from 1, with None as 3, each carrying display text.
 */
using DalveTec.Core.Enums;
using System;

namespace DalveTec.Core.Attributes {
    public enum ApplicationEnvironments
    {
        [StringValue("Development")]
        Dev = 1,
        [StringValue("Production")]
        Prod = 2,
        [StringValue("No Environment")]
        None = 3
    }
}
