/*
 * Every conversion goes through Json.NET text with the one shared Settings. ObjectToDictionary and
 * DictionaryToObject serialize and then deserialize, so only what JSON can carry survives. Keys
 * are matched to properties by Json.NET's own name matching.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melvano.TabletV3.Utilities
{
    /// <summary>
    /// Maps between JSON, objects and dictionaries; values keep their JSON form, so date-like
    /// strings stay strings.
    /// </summary>
    public static class ObjectMapper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public static string ObjectToJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        public static Dictionary<string, object> ObjectToDictionary(object obj)
        {
            // Nested objects come back as JObject or JArray values, and numbers come back as long
            // or double, not their original types.
            return JsonToObject<Dictionary<string, object>>(ObjectToJson(obj));
        }

        public static T DictionaryToObject<T>(Dictionary<string, object> dictionary)
        {
            return JsonToObject<T>(ObjectToJson(dictionary));
        }
    }
}
