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
            // Tick count seeding means instances created within the same tick repeat the same
            // sequence.
            return CreateRandom(Environment.TickCount);
        }

        #endregion Public methods
    }
}
