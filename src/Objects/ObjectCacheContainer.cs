/*
 * Stores objects under string keys that are trimmed before every lookup or insert, so " cfg " and
 * "cfg" name the same entry, and blank keys are rejected. AddItem refuses duplicates and GetItem
 * returns null for a missing key. AddAndGet combines the two to create an item only when its key
 * is absent.
 */
using Zalrivel.Utils.Objects.Interfaces;
using System;
using System.Collections.Generic;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class ObjectCacheContainer : IObjectCacheContainer
    {
        #region Public methods

        /// <inheritdoc />
        public ObjectCacheContainer() { }

        /// <summary>Create a new items container with a initial default items dictionary.</summary>
        /// <param name="items"></param>
        public ObjectCacheContainer(IDictionary<string, object> items)
        {
            // The given dictionary is used directly, not copied, so later adds also appear in the
            // caller's dictionary.
            _items = items;
        }

        /// <inheritdoc />
        public void AddItem(string key, object item)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Invalid key");
            }

            key = key.Trim();

            if (_items.ContainsKey(key))
            {
                throw new InvalidOperationException(key + " is already added.");
            }

            _items[key] = item;
        }

        /// <inheritdoc />
        public object AddAndGet(string key, Func<object> createItem)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Invalid key");
            }

            key = key.Trim();

            var result = GetItem(key);

            // ContainsKey decides, not a null result, so a key stored with a null value is
            // returned as null and createItem is not called.
            if (!_items.ContainsKey(key))
            {
                result = createItem();
                AddItem(key, result);
            }

            return result;
        }

        /// <inheritdoc />
        public object? GetItem(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Invalid key");
            }

            key = key.Trim();

            if (!_items.ContainsKey(key))
            {
                return null;
            }

            return _items[key];
        }

        IDictionary<string, object> _items = new Dictionary<string, object>();

        #endregion Public methods
    }
}
