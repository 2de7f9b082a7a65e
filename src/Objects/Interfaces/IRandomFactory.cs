using System;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Creates <see cref="Random"/> instances.</summary>
    public interface IRandomFactory
    {
        /// <summary>Creates a Random with the given seed, so the same seed repeats the same sequence.</summary>
        Random CreateRandom(int seed);

        /// <summary>Creates a Random with a seed of its own, so two instances do not repeat each other.</summary>
        Random CreateRandom();
    }
}
