namespace DalveTec.Core.TypeSafe.Domain
{
    /// <summary>
    /// JoinTypes.Inner Inner
    /// JoinTypes.Outer Outer
    /// </summary>
    public enum JoinTypes
    {
        /// <summary>
        /// JoinTypes.Inner Inner
        /// </summary>
        Inner,
        /// <summary>
        /// JoinTypes.Outer Outer
        /// </summary>
        Outer
    }
}
