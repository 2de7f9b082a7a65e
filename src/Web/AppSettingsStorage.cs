/*
 * Reads typed values from the application's appSettings section and falls back to a
 * caller-supplied default.
 */
using System.Collections.Specialized;
using System.Configuration;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web
{
    public class AppSettingsStorage : IAppSettingsStorage
    {
        private readonly NameValueCollection _settings;

        public AppSettingsStorage()
        {
            _settings = ConfigurationManager.AppSettings;
        }

        public T Get<T>(string key, T def = default(T))
        {
            var value = _settings[key];
            // Missing, empty or whitespace-only values return def. Otherwise the trimmed text is
            // converted, so " 42 " with T as int gives 42.
            if (string.IsNullOrWhiteSpace(value))
                return def;
            value = value.Trim();
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}
