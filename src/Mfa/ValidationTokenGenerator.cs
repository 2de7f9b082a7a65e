/*
 * Makes six-digit security codes by asking the injected random string generator for TokenLength
 * characters drawn only from the digits 0 to 9.
 */
using Zalrivel.Utils.Mfa.Interfaces;
using Zalrivel.Utils.Strings.Interfaces;
using System;

namespace Zalrivel.Utils.Mfa
{
    /// <inheritdoc />
    public class ValidationTokenGenerator : IValidationTokenGenerator
    {
        #region Public methods

        /// <summary>The number of digits in a security code.</summary>
        public const int TokenLength = 6;

        private readonly IRandomStringGenerator _randomStringGenerator;

        /// <summary>Makes numeric security codes from random digits.</summary>
        public ValidationTokenGenerator(IRandomStringGenerator randomStringGenerator)
        {
            _randomStringGenerator = randomStringGenerator ?? throw new ArgumentNullException(nameof(randomStringGenerator));
        }

        /// <inheritdoc />
        public virtual string GenerateToken()
        {
            // The code is a string, so leading zeros survive, e.g. "004217"; changing TokenLength
            // changes every new code's length.
            return _randomStringGenerator.GetRandomString(TokenLength, "0123456789");
        }

        #endregion Public methods
    }
}
