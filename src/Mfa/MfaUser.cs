using System;

namespace Zalrivel.Utils.Mfa
{
    /// <summary>The user signing in, as the MFA providers see it.</summary>
    public class MfaUser
    {
        #region Public properties

        /// <summary>The address that e-mailed security codes go to.</summary>
        public string Email { get; set; }

        /// <summary>The name the user is greeted with.</summary>
        public string DisplayName { get; set; }

        /// <summary>The security code last sent to the user.</summary>
        public string SecurityCode { get; set; }

        /// <summary>When the security code was saved, in UTC; it expires from then on.</summary>
        public DateTime? SecurityCodeSavedUtc { get; set; }

        /// <summary>The user's authenticator app secret.</summary>
        public string AuthenticatorAppCode { get; set; }

        #endregion Public properties
    }
}
