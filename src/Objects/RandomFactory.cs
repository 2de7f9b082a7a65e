/*
 * Creates System.Random instances; the seeded overload repeats the same number sequence for the
 * same seed, while the unseeded one does not.
 */
using Zalrivel.Utils.Objects.Interfaces;
using System;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class RandomFactory : IRandomFactory
    {
        #region Public methods

        /// <inheritdoc />
        public Random CreateRandom(int seed)
        {
            return new Random(seed);
        }

        /// <inheritdoc />
        public Random CreateRandom()
        {
            return new Random();
        }

        #endregion Public methods
    }
}
