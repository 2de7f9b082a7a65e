/*
 * Builds a new Plivo API client from the given credentials on every call; null credentials throw,
 * while empty strings are passed through.
 */
using Plivo;
using System;

namespace Zalrivel.Utils.SMS
{
    /// <inheritdoc />
    public class PlivoApiFactory : Interfaces.IPlivoApiFactory
    {
        #region Public methods

        /// <inheritdoc />
        public PlivoApi GetInstance(string authId, string authToken)
        {
            authId = authId ?? throw new ArgumentNullException(nameof(authId));
            authToken = authToken ?? throw new ArgumentNullException(nameof(authToken));
            return new PlivoApi(authId, authToken);
        }

        #endregion Public methods
    }
}
