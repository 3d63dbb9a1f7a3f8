// Stand-in for MiniJSON (MiniJSON.Json): JSON text to and from Dictionary<string, object> / List<object>,
// whole numbers as long, others as double; parsing and writing are handed to Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return JsonTree.Read(json, false);
        }

        public static string Serialize(object obj)
        {
            // Newtonsoft writes an object of any other type as a JSON object of its members,
            // whereas MiniJSON writes such a value as its ToString() string.
            return JsonConvert.SerializeObject(obj);
        }
    }

    internal static class JsonTree
    {
        // legacy: Hashtable / ArrayList instead of Dictionary / List (SIS.MiniJson).
        internal static object Read(string json, bool legacy)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
                return FromToken(JToken.Load(reader), legacy);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object FromToken(JToken token, bool legacy)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    IDictionary map = legacy ? new Hashtable() : new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        map[property.Name] = FromToken(property.Value, legacy);
                    }
                    return map;
                case JTokenType.Array:
                    IList list = legacy ? new ArrayList() : new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(FromToken(item, legacy));
                    }
                    return list;
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }
}
