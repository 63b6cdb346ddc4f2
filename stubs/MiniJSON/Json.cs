// Stands in for MiniJSON's Json (Serialize/Deserialize), doing the work through Newtonsoft.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Gives Dictionary&lt;string,object&gt;, List&lt;object&gt;, long, double, bool, string or null; null for text that is not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using var reader = new JsonTextReader(new StringReader(json))
                {
                    DateParseHandling = DateParseHandling.None,
                    FloatParseHandling = FloatParseHandling.Double
                };
                var token = JToken.ReadFrom(reader);
                return reader.Read() ? null : ToPlain(token);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                case JTokenType.Integer:
                    return ((JValue)token).Value is long l ? (object)l : (double)token;
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.String:
                    return (string)token;
                default:
                    return null;
            }
        }

        /// <summary>Floats and doubles are written in round-trip form, so a whole float such as 3f is written as 3.</summary>
        public static string Serialize(object obj)
        {
            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(text) { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii })
                Write(writer, obj);
            return text.ToString();
        }

        static void Write(JsonWriter writer, object value)
        {
            switch (value)
            {
                case null:
                    writer.WriteNull();
                    break;
                case string s:
                    writer.WriteValue(s);
                    break;
                case bool b:
                    writer.WriteValue(b);
                    break;
                case IDictionary dict:
                    writer.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        writer.WritePropertyName(entry.Key.ToString());
                        Write(writer, entry.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case IEnumerable list:
                    writer.WriteStartArray();
                    foreach (var item in list)
                        Write(writer, item);
                    writer.WriteEndArray();
                    break;
                case float f:
                    writer.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case double d:
                    writer.WriteRawValue(d.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case sbyte or byte or short or ushort or int or uint or long or ulong or decimal:
                    writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    writer.WriteValue(value.ToString());
                    break;
            }
        }
    }
}
