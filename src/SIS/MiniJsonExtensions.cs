/*
 * Extension methods that wrap MiniJson, so hashtables, string dictionaries and JSON strings can be
 * encoded or decoded with method-call syntax.
 */
using System.Collections;
using System.Collections.Generic;

namespace SIS
{
    public static class MiniJsonExtensions
    {
        public static string toJson(this Hashtable obj)
        {
            return MiniJson.JsonEncode(obj);
        }

        public static string toJson(this Dictionary<string, string> obj)
        {
            return MiniJson.JsonEncode(obj);
        }

        public static ArrayList arrayListFromJson(this string json)
        {
            // The as cast yields null when the decoded value is not an ArrayList;
            // hashtableFromJson below does the same for Hashtable.
            return MiniJson.JsonDecode(json) as ArrayList;
        }

        public static Hashtable hashtableFromJson(this string json)
        {
            return MiniJson.JsonDecode(json) as Hashtable;
        }
    }
}
