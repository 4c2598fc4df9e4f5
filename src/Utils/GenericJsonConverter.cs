/*
 * Serializes and deserializes values of T with System.Text.Json, including fields. A null or empty
 * string gives the default of T instead of throwing.
 */
using System.Text.Json;

namespace Presentation.Utils
{
    public class GenericJsonConverter<T>
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public string SerializeItem(T item)
        {
            return JsonSerializer.Serialize(item, options);
        }

        public T DeserializeItem(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
