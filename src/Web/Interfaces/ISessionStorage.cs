/*
 * Typed reading and writing of values stored under string keys.
 */
namespace Zalrivel.Utils.Web.Interfaces
{
    public interface ISessionStorage
    {
        T Get<T>(string key);

        void Set<T>(string key, T obj);
    }
}
