/*
 * Distinguishes general from custom repositories, as RepositoryInfoAttribute records.
 */
using DalveTec.Core.Enums;

namespace DalveTec.Core.Attributes {
    public enum RepositoryTypes
    {
        [StringValue("General")]
        General = 0,
        [StringValue("Custom")]
        Custom = 1
    }
}
