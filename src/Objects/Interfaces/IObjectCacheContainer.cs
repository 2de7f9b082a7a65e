using System;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>A container of objects cached by a trimmed string key.</summary>
    public interface IObjectCacheContainer
    {
        /// <summary>Adds an item; a key that is already added throws.</summary>
        /// <param name="key">The key of the item.</param>
        /// <param name="item">The item to cache.</param>
        void AddItem(string key, object item);

        /// <summary>Gets the item with the key, creating and adding it first when it is missing.</summary>
        /// <param name="key">The key of the item.</param>
        /// <param name="createItem">Creates the item when it is missing.</param>
        object AddAndGet(string key, Func<object> createItem);

        /// <summary>Gets the item with the key, or null when it is missing.</summary>
        /// <param name="key">The key of the item.</param>
        object? GetItem(string key);
    }
}
