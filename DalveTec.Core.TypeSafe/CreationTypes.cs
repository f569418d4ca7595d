namespace DalveTec.Core.TypeSafe
{
    /// <summary>
    /// CreationTypes.WithValues WithValues
    /// CreationTypes.WithParameters WithParameters
    /// </summary>
    public enum CreationTypes
    {
        /// <summary>
        /// CreationTypes.WithValues
        /// </summary>
        WithValues = 0,
        /// <summary>
        /// CreationTypes.WithParameters
        /// </summary>
        WithParameters,
    }
}
