/*
 * Numbers the databases a context can target from 1, each with StringValue display text.
 */
using DalveTec.Core.Enums;

namespace DalveTec.Core {
    public enum DbContextDatabases
    {
        //new mis application database
        [StringValue("New MIS Application Database")]
        MIS = 1,
        [StringValue("Yonsis Database")]
        YonsisDb = 2,
        [StringValue("Change Log Database")]
        ChangeLog = 3
    }
}
