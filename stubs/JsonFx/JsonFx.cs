// Stand-in for JsonFx (JsonFx.Json.JsonReader/JsonWriter): reads and writes public fields and properties through Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        // Tolerant like the callers expect: unknown or missing members are skipped, numbers may come
        // as strings ("1"), strings may use single quotes, and a member whose value does not convert
        // keeps its default. Malformed JSON still throws.
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            Error = (sender, args) =>
            {
                if (args.ErrorContext.Error is JsonSerializationException && args.ErrorContext.Member != null)
                    args.ErrorContext.Handled = true;
            },
        };

        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrEmpty(value))
                return default(T);
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }
    }

    public class JsonWriter
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None, Settings);
        }
    }
}
