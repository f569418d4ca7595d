namespace DalveTec.Core.TypeSafe
{
    /// <summary>
    /// OrderByDirections.Asc Asc
    /// OrderByDirections.Desc Desc
    /// </summary>
    public enum OrderByDirections
    {
        /// <summary>
        /// OrderByDirections.Asc Asc
        /// </summary>
        Asc = 0,

        /// <summary>
        /// OrderByDirections.Desc Desc
        /// </summary>
        Desc
    }
}
