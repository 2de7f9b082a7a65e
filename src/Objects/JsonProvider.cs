/*
 * Serializes and deserializes with System.Text.Json, choosing per call between the serializer's
 * default options and a camel-case naming policy.
 */
using Zalrivel.Utils.Objects.Interfaces;
using System;
using System.Text.Json;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class JsonProvider : IJsonProvider
    {
        #region Public methods

        /// <inheritdoc />
        public TClass Decode<TClass>(string json, bool camelCase = false)
        {
            var options = GetOptions(camelCase);
            return JsonSerializer.Deserialize<TClass>(json, options)!;
        }

        /// <inheritdoc />
        public object Decode(string json, Type type, bool camelCase = false)
        {
            var options = GetOptions(camelCase);
            return JsonSerializer.Deserialize(json, type, options)!;
        }

        /// <inheritdoc />
        public string Encode<T>(T obj, bool camelCase = false)
        {
            var options = GetOptions(camelCase);
            return JsonSerializer.Serialize(obj, options);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Null options leave System.Text.Json on its defaults, where property names are matched
        /// case-sensitively as declared. With camelCase, a property SourcePhone is written and read
        /// as "sourcePhone". New options are built on every call.
        /// </summary>
        private JsonSerializerOptions GetOptions(bool camelCase)
        {
            if (!camelCase)
            {
                return null!;
            }
            else
            {
                return new JsonSerializerOptions
                {
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase
                };
            }
        }

        #endregion Private methods
    }
}
