/*
 * Contract for resolving an object of type T, optionally by name.
 */
namespace DalveTec.Core {
    public interface IObjectContainer
    {
        T Resolve<T>(string name = "");
    }
}
