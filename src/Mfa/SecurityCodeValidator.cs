/*
 * Decides whether an entered code matches the one saved on the MfaUser and is still inside the
 * application's expiry window. The current time comes through IDateUtils, so tests can fix the
 * clock.
 */
using Zalrivel.Utils.Mfa.Interfaces;
using System;
using IDateUtils = Zalrivel.Utils.Dates.Interfaces.IDateUtils;

namespace Zalrivel.Utils.Mfa
{
    /// <inheritdoc />
    public class SecurityCodeValidator : ISecurityCodeValidator
    {
        #region Public methods

        private readonly IDateUtils _dateUtils;
        private readonly IMfaApplicationInterface _mfaApplicationInterface;

        /// <summary>Checks codes against the user's saved code and the application's expiry.</summary>
        public SecurityCodeValidator(IDateUtils dateUtils, IMfaApplicationInterface mfaApplicationInterface)
        {
            _dateUtils = dateUtils ?? throw new ArgumentNullException(nameof(dateUtils));
            _mfaApplicationInterface = mfaApplicationInterface ?? throw new ArgumentNullException(nameof(mfaApplicationInterface));
        }

        /// <inheritdoc />
        public virtual bool ValidateSecurityCode(MfaUser user, string securityCode)
        {
            user = user ?? throw new ArgumentNullException(nameof(user));

            // With no saved code or no save time, every input is rejected; the match is exact and
            // case-sensitive.
            if (string.IsNullOrWhiteSpace(user.SecurityCode) || user.SecurityCodeSavedUtc == null ||
                user.SecurityCode != securityCode)
            {
                return false;
            }

            var expiry = TimeSpan.FromMinutes(_mfaApplicationInterface.GetTokenExpirationInMinutes());
            // The check is strictly less than: with a 10-minute expiry, a code saved at 12:00:00
            // passes at 12:09:59 and fails at 12:10:00.
            return _dateUtils.GetUtcNow() - user.SecurityCodeSavedUtc.Value < expiry;
        }

        #endregion Public methods
    }
}
