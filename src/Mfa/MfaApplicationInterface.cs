using Zalrivel.Utils.Mfa.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Mfa
{
    /// <summary>
    /// The default used when the application does not enable MFA: no provider is enabled, the default
    /// e-mail is used, and a saved code is kept on the user.
    /// </summary>
    public class MfaApplicationInterface : IMfaApplicationInterface
    {
        #region Public methods

        /// <summary>The organization name used in the default e-mail.</summary>
        public const string DefaultOrganizationName = "Application";

        /// <summary>How many minutes a security code stays valid.</summary>
        public const int DefaultTokenExpirationInMinutes = 10;

        /// <inheritdoc />
        public virtual IList<string> GetEnabledMfaProviderIds()
        {
            return new List<string>();
        }

        /// <inheritdoc />
        public virtual Task SaveSecurityCodeAsync(MfaUser user, string securityCode, DateTime utcNow)
        {
            user = user ?? throw new ArgumentNullException(nameof(user));
            user.SecurityCode = securityCode;
            user.SecurityCodeSavedUtc = utcNow;
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public virtual string GetCustomEmailSubject(MfaUser user, string requestIp)
        {
            return null;
        }

        /// <inheritdoc />
        public virtual string GetCustomEmailBody(MfaUser user, string requestIp)
        {
            return null;
        }

        /// <inheritdoc />
        public virtual string GetOrganizationName()
        {
            return DefaultOrganizationName;
        }

        /// <inheritdoc />
        public virtual int GetTokenExpirationInMinutes()
        {
            return DefaultTokenExpirationInMinutes;
        }

        #endregion Public methods
    }
}
