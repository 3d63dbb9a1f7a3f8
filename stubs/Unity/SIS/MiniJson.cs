// Stand-in for SIS.MiniJson (Simple IAP System's JSON helper): JSON text to and from Hashtable / ArrayList.
using MiniJSON;

namespace SIS
{
    public static class MiniJson
    {
        public static string JsonEncode(object json)
        {
            return Json.Serialize(json);
        }

        public static object JsonDecode(string json)
        {
            return JsonTree.Read(json, true);
        }
    }
}
