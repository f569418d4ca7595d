namespace DalveTec.Core.TypeSafe
{
    /// <summary>
    /// IncludeExclude.Include Include
    /// IncludeExclude.Exclude Exclude
    /// </summary>
    public enum IncludeExclude
    {
        /// <summary>
        /// IncludeExclude.Include Include
        /// </summary>
        Include = 0,
        /// <summary>
        /// IncludeExclude.Exclude Exclude
        /// </summary>
        Exclude
    }
}
