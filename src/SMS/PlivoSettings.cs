namespace Zalrivel.Utils.SMS
{
    /// <summary>Used to read Plivo settings from SMSProviderConfigSection</summary>
    public class PlivoSettings
    {
        #region Public members

        /// <summary>The Plivo auth ID. I.e, YOUR_PLIVO_AUTH_ID</summary>
        public string? AuthId { get; set; }

        /// <summary>THe Plivo auth token. I.e., YOUR_PLIVO_AUTH_TOKEN</summary>
        public string? AuthToken { get; set; }

        /// <summary>
        /// The phone number to use for sending texts out invoked with E.164 Format
        /// I.e., +14435550100
        /// </summary>
        public string? SourcePhone { get; set; }

        #endregion Public members
    }
}
