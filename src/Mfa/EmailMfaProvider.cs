/*
 * Implements the email MFA method. Before the code form is shown, it creates a one-time code,
 * stores it with the current UTC time through the host application, and emails it to the user as
 * HTML. The subject and body come from the host application when it supplies non-blank text, and
 * otherwise from built-in templates that use the organization name and expiry minutes. Checking a
 * submitted code is handed entirely to the security code validator, so any matching or expiry
 * rules live there. The provider is enabled when its ID is in the host's enabled list, and
 * configured when the user has a non-blank email address.
 */
using Zalrivel.Utils.Emails;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.Mfa.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using IDateUtils = Zalrivel.Utils.Dates.Interfaces.IDateUtils;

namespace Zalrivel.Utils.Mfa
{
    /// <inheritdoc />
    public class EmailMfaProvider : IMfaProvider
    {
        #region Public methods

        /// <summary>
        /// The provider ID for this MFA provider.
        /// </summary>
        public const string ProviderId = "email";

        private readonly IValidationTokenGenerator _validationTokenGenerator;
        private readonly IStringEmail _stringEmail;
        private readonly ISecurityCodeValidator _securityCodeValidator;
        /// <summary>
        /// Source of the UTC time saved alongside each new code.
        /// </summary>
        private readonly IDateUtils _dateUtils;
        private readonly IMfaApplicationInterface _mfaApplicationInterface;

        public EmailMfaProvider(
            IValidationTokenGenerator validationTokenGenerator,
            IStringEmail stringEmail,
            ISecurityCodeValidator securityCodeValidator,
            IDateUtils dateUtils,
            IMfaApplicationInterface mfaApplicationInterface)
        {
            _validationTokenGenerator = validationTokenGenerator;
            _stringEmail = stringEmail;
            _securityCodeValidator = securityCodeValidator;
            _dateUtils = dateUtils;
            _mfaApplicationInterface = mfaApplicationInterface;
        }

        /// <inheritdoc />
        public string Id => ProviderId;

        /// <inheritdoc />
        public virtual string DisplayName => "Email";

        /// <inheritdoc />
        public virtual int SortOrder => 0;

        /// <inheritdoc />
        public virtual bool SupportsRefresh => true;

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

            // Check if user has configured email (has email address)
            return !string.IsNullOrWhiteSpace(user.Email);
        }

        /// <inheritdoc />
        public virtual async Task OnPreSecurityCodeFormAsync(MfaUser user, string requestIp = "", string data = "")
        {
            var code = _validationTokenGenerator.GenerateToken();
            var utcNow = _dateUtils.GetUtcNow();
            // The code and its creation time are saved before any email is built or sent, so if
            // sending fails the saved code stays in place.
            await _mfaApplicationInterface.SaveSecurityCodeAsync(user, code, utcNow);
            // This must be set before the body is built, because the default body reads the code
            // from user.SecurityCode rather than from a parameter.
            user.SecurityCode = code;

            var body = GetEmailBody(user, requestIp);
            var subject = GetEmailSubject(user, requestIp);

            // The email goes to the single address on the user record, marked as HTML; no from
            // address is set here.
            var args = new StringEmailArgs()
            {
                Subject = subject,
                Body = body,
                ToAddresses = new List<string> { user.Email },
                IsHtml = true
            };

            await _stringEmail.SendStringEmailAsync(args);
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

            return Task.FromResult(_securityCodeValidator.ValidateSecurityCode(user, securityCodeToValidate));
        }
        #endregion Public methods

        #region Protected methods

        protected virtual string GetEmailSubject(MfaUser user, string requestIp)
        {
            var customSubject = _mfaApplicationInterface.GetCustomEmailSubject(user, requestIp);

            // A blank or whitespace-only custom subject falls back to the default one.
            if (!string.IsNullOrWhiteSpace(customSubject))
            {
                return customSubject;
            }

            var orgName = _mfaApplicationInterface.GetOrganizationName();
            // For an organization name of "North Office" this gives "Your North Office
            // Authentication Code"; the name is not HTML-encoded in the subject.
            return $"Your {orgName} Authentication Code";
        }

        protected virtual string GetEmailBody(MfaUser user, string requestIp)
        {
            var customBody = _mfaApplicationInterface.GetCustomEmailBody(user, requestIp);

            // A non-blank custom body is sent exactly as returned, without the HTML encoding
            // applied to the default body's values.
            if (!string.IsNullOrWhiteSpace(customBody))
            {
                return customBody;
            }

            // Each configured or user-supplied value placed in the default body is HTML-encoded,
            // so a name like "A & B" appears as "A &amp; B" in the markup.
            var orgName = WebUtility.HtmlEncode(_mfaApplicationInterface.GetOrganizationName());
            var tokenExpirationInMinutes = _mfaApplicationInterface.GetTokenExpirationInMinutes();
            var bodyParts = new List<string>()
                {
                    $"<p>Dear {WebUtility.HtmlEncode(user.DisplayName)},</p>",
                    $"<p>An attempt has been made to log in to your {orgName} account.</p>",
                    $"<p>To complete this login, please enter the following code: <strong>{WebUtility.HtmlEncode(user.SecurityCode)}</strong></p>",
                    $"<p>This security code will expire in {tokenExpirationInMinutes} minutes</p>",
                    string.IsNullOrWhiteSpace(requestIp) ? "" : $"<p>{WebUtility.HtmlEncode(requestIp)}</p>"
                };

            return string.Join(" ", bodyParts);
        }

        #endregion Protected methods
    }
}
