namespace Zalrivel.Utils.Settings.Interfaces
{
    /// <summary>The library's settings, read from the Zalrivel section of the application's configuration.</summary>
    public interface IUtilsAppSettings
    {
        /// <summary>The assembly-qualified class of the SMS text sender (Zalrivel:SMSProvider:ClassPath).</summary>
        string SMSProviderClassPath { get; }

        /// <summary>The JSON settings of the SMS text sender (Zalrivel:SMSProvider:ConfigJson).</summary>
        string SMSProviderConfigJson { get; }
    }
}
