// Stand-in for Procurios.Public.JSON (the small JSON decoder the WPF program MusicTag uses, not
// served by any package here). It decodes with Newtonsoft.Json into the shapes the original hands
// back: objects as Hashtable, arrays as ArrayList, numbers as double, plus string, bool and null.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Procurios.Public
{
    public class JSON
    {
        /// <summary>
        /// Decodes json; success tells whether it was well formed (the result is null when not).
        /// </summary>
        public static object JsonDecode(string json, ref bool success)
        {
            try
            {
                object value = ToPlain(JToken.Parse(json));
                success = true;
                return value;
            }
            catch (JsonException)
            {
                success = false;
                return null;
            }
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Hashtable table = new Hashtable();
                    foreach (JProperty property in ((JObject)token).Properties())
                        table[property.Name] = ToPlain(property.Value);
                    return table;
                case JTokenType.Array:
                    ArrayList list = new ArrayList();
                    foreach (JToken item in (JArray)token)
                        list.Add(ToPlain(item));
                    return list;
                case JTokenType.Integer:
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
