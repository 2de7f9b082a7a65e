namespace Zalrivel.Utils.SMS
{
    /// <summary>Used as arguments for OnSmsSent.</summary>
    public class OnSmsSentArgs
    {
        #region Public members

        /// <summary>Sms recipient phone number (10 digits).</summary>
        public string? Phone { get; set; }

        /// <summary>The domain of the recipient's carrier. Contains what's after the phone number. I.e., vtext.com.</summary>
        public string? CarrierDomain { get; set; }

        /// <summary>The sms message</summary>
        public string? Message { get; set; }

        /// <summary>User-defined tags to identify the type of message.</summary>
        public string? Tag { get; set; }

        #endregion Public members
    }
}
