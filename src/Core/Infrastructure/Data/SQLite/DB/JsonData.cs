using System.Text.Json;
using System.Text.Json.Serialization;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    /// <summary>
    /// Domain objects kept whole in a JSON column (transactions with their lines, payments and terminal).
    /// </summary>
    internal static class JsonData
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            ReferenceHandler = ReferenceHandler.IgnoreCycles
        };

        internal static string Serialize<T>(T value)
        {
            return JsonSerializer.Serialize(value, options);
        }

        internal static T Deserialize<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
