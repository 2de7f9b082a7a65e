/*
 * Reads SMS provider settings from the Zalrivel:SMSProvider configuration section, fetching each
 * value again on every property access.
 */
using Zalrivel.Utils.Settings.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
namespace Zalrivel.Utils.Settings
{
    /// <inheritdoc />
    public class UtilsAppSettings : IUtilsAppSettings
    {
        #region Private constructor

        private readonly IConfigurationSection _configSection;

        /// <inheritdoc />
        public UtilsAppSettings(IConfiguration configuration)
        {
            var zalrivelSection = configuration.GetSection("Zalrivel");
            if (zalrivelSection == null)
            {
                throw new ArgumentException("Could not find Zalrivel section in appsettings.json");
            }

            _configSection = zalrivelSection.GetSection("SMSProvider");
            if (_configSection == null)
            {
                throw new ArgumentException("Could not find Zalrivel>SMSProvider section in appsettings.json");
            }
        }

        #endregion Private constructor

        #region Public properties

        /// <inheritdoc />
        public string SMSProviderClassPath
        {
            get
            {
                // Falls back to the email gateway sender when ClassPath is not configured; the
                // value is an assembly-qualified type name for the instance helper.
                return _configSection.GetValue("ClassPath", "Zalrivel.Utils.SMS.EmailTextSender,Zalrivel.Utils");
            }
        }

        /// <inheritdoc />
        public string SMSProviderConfigJson
        {
            get
            {
                // ConfigJson holds a whole JSON document as one string value, such as an object
                // with AuthId, AuthToken and SourcePhone for the Plivo sender; when absent it is
                // the empty object "{}".
                return _configSection.GetValue("ConfigJson", "{}");
            }
        }

        #endregion Public properties
    }
}
