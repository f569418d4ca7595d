/*
 * Key-value pair shape that EnumToCombo fills from description-to-number dictionaries.
 */
namespace DalveTec.Core {
    public interface IComboData<T,U>
    {
        T key { get; set; }
        U value { get; set; }
    }
}
