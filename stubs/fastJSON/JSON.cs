// Stand-in for fastJSON (fastJSON.JSON): hands on to System.Text.Json and gives fastJSON's result types:
// Dictionary<string, object>, List<object>, long or double, string, bool, null.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace fastJSON
{
    public static class JSON
    {
        private static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static object Parse(string json)
        {
            return JsonParser.Parse(json);
        }

        public static string ToJSON(object obj)
        {
            if (obj == null)
                return "null";
            return JsonSerializer.Serialize(obj, obj.GetType(), writeOptions);
        }
    }

    // Reads the first JSON value of the text; whatever follows it is not read.
    internal static class JsonParser
    {
        public static object Parse(string json)
        {
            Utf8JsonReader reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json), new JsonReaderOptions { AllowMultipleValues = true });
            if (!reader.Read())
                throw new JsonException("no JSON value in the text");
            return ReadValue(ref reader);
        }

        private static object ReadValue(ref Utf8JsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.StartObject:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
                    {
                        string key = reader.GetString();
                        reader.Read();
                        dict[key] = ReadValue(ref reader);
                    }
                    return dict;
                case JsonTokenType.StartArray:
                    List<object> list = new List<object>();
                    while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                        list.Add(ReadValue(ref reader));
                    return list;
                case JsonTokenType.String:
                    return reader.GetString();
                case JsonTokenType.Number:
                    long l;
                    if (reader.ValueSpan.IndexOfAny((byte)'.', (byte)'e', (byte)'E') < 0 && reader.TryGetInt64(out l))
                        return l;
                    return reader.GetDouble();
                case JsonTokenType.True:
                    return true;
                case JsonTokenType.False:
                    return false;
                case JsonTokenType.Null:
                    return null;
                default:
                    throw new JsonException("unexpected " + reader.TokenType);
            }
        }
    }
}
