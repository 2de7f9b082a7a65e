using System;
using System.Collections.Generic;

namespace Zalrivel.Utils.Objects
{
    /// <summary>Used to make future dependency injection of types easier. If you want a single copy of an instance, we can have it inherit from CachedInstanceContainer and supply instances as needed.</summary>
    public abstract class CachedInstanceContainer
    {
        /// <summary>
        /// The cache is not synchronized, so concurrent first calls for one key can both create and
        /// the second Add throws.
        /// </summary>
        private readonly Dictionary<string, object> _cache = new();

        /// <summary>Gets or creates an instance object and returns it.</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        protected T GetInstance<T>(string key) where T : new()
        {
            // Types with a parameterless constructor can use this shortcut.
            return GetInstance<T>(key, () => new T());
        }

        /// <summary>Gets or creates an instance object and returns it. If the object is not found and needs to be created, you can invoke the getInstance delegate to provide the instance.</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="getInstance"></param>
        /// <returns></returns>
        protected T GetInstance<T>(string key, Func<object> getInstance)
        {
            // A cached key is returned as it is; if the stored object is not a T, the cast throws.
            if (_cache.ContainsKey(key))
            {
                return (T)_cache[key];
            }

            // Null results are cached too, so they are returned again and not recreated.
            var instance = (T)getInstance();
            _cache.Add(key, instance!);
            return instance;
        }
    }
}
