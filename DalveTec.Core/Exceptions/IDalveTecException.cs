namespace DalveTec.Core.Exceptions
{
    /// <summary>
    /// Marks the exceptions of the DalveTec libraries.
    /// </summary>
    public interface IDalveTecException
    {
    }
}
