namespace DalveTec.Core.TypeSafe
{
    /// <summary>
    /// SELECT
    /// INSERT
    /// UPDATE
    /// </summary>
    public enum QueryTypes
    {
        /// <summary>
        /// SELECT
        /// </summary>
        Select = 0,
        
        /// <summary>
        /// INSERT
        /// </summary>
        Insert,

        /// <summary>
        /// UPDATE
        /// </summary>
        Update
    }
}
