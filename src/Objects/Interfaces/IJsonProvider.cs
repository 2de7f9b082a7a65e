using System;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Encodes objects to JSON and decodes them back.</summary>
    public interface IJsonProvider
    {
        /// <summary>Decodes JSON to an object of the given type.</summary>
        /// <param name="json">The JSON to decode.</param>
        /// <param name="camelCase">True when the JSON property names are camel case.</param>
        TClass Decode<TClass>(string json, bool camelCase = false);

        /// <summary>Decodes JSON to an object of the given type.</summary>
        /// <param name="json">The JSON to decode.</param>
        /// <param name="type">The type to decode to.</param>
        /// <param name="camelCase">True when the JSON property names are camel case.</param>
        object Decode(string json, Type type, bool camelCase = false);

        /// <summary>Encodes an object as JSON.</summary>
        /// <param name="obj">The object to encode.</param>
        /// <param name="camelCase">True to write property names in camel case.</param>
        string Encode<T>(T obj, bool camelCase = false);
    }
}
