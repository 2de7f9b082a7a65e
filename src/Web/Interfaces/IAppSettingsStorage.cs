/*
 * Contract for reading a typed setting by key with a fallback default.
 */
namespace Zalrivel.Utils.Web.Interfaces
{
    public interface IAppSettingsStorage
    {
        T Get<T>(string key, T def = default(T));
    }
}
