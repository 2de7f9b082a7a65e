/*
 * Implements the authenticator-app MFA method. It counts as enabled when its ID appears in the
 * host application's enabled provider list, and as configured for a user whose stored
 * authenticator code is non-blank. Submitted codes are checked as time-based one-time passwords
 * derived from that stored code. Nothing is sent before the code form is shown, because the user's
 * app produces the codes itself.
 */
using Zalrivel.Utils.Mfa.Interfaces;
using OtpNet;
using System;
using System.Text;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Mfa
{
    /// <inheritdoc />
    public class AuthenticatorAppMfaProvider : IMfaProvider
    {
        #region Public methods

        /// <summary>
        /// The provider ID for this MFA provider.
        /// </summary>
        public const string ProviderId = "authenticatorapp";

        /// <summary>
        /// Host application callbacks; only the enabled-provider list is read here.
        /// </summary>
        private readonly IMfaApplicationInterface _mfaApplicationInterface;

        public AuthenticatorAppMfaProvider(
            IMfaApplicationInterface mfaApplicationInterface)
        {
            _mfaApplicationInterface = mfaApplicationInterface;
        }

        /// <inheritdoc />
        public string Id => ProviderId;

        /// <inheritdoc />
        public virtual string DisplayName => "Authenticator App";

        /// <inheritdoc />
        public virtual int SortOrder => 2;

        /// <inheritdoc />
        public virtual bool SupportsRefresh => false;

        /// <inheritdoc />
        public virtual bool IsEnabled()
        {
            // Check if this provider is enabled in provider config
            return _mfaApplicationInterface.GetEnabledMfaProviderIds().Contains(Id);
        }

        /// <inheritdoc />
        public virtual bool IsConfigured(MfaUser user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Check if user has configured authenticator app (has authenticator secret)
            return !string.IsNullOrWhiteSpace(user.AuthenticatorAppCode);
        }

        /// <inheritdoc />
        public virtual Task OnPreSecurityCodeFormAsync(MfaUser user, string requestIp = "", string data = "")
        {
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public virtual Task<bool> ValidateSecurityCodeAsync(MfaUser user, string securityCodeToValidate)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (string.IsNullOrWhiteSpace(securityCodeToValidate))
            {
                throw new ArgumentNullException(nameof(securityCodeToValidate));
            }

            var code = user.AuthenticatorAppCode;

            // The TOTP key is the UTF-8 byte form of the stored code string, taken as is with no
            // further decoding.
            var totp = new Totp(Encoding.UTF8.GetBytes(code));
            // OtpNet checks the code against the current time with the library's default step
            // length and digit count; the matched time step is discarded.
            var isValid = totp.VerifyTotp(securityCodeToValidate, out _);

            return Task.FromResult(isValid);
        }
        #endregion Public methods
    }
}
