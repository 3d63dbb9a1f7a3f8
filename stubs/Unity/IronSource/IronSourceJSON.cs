// Stand-in for ironSource's JSON helper (IronSourceJSON.Json): the same reading and writing as MiniJSON.Json.
namespace IronSourceJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return MiniJSON.Json.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return MiniJSON.Json.Serialize(obj);
        }
    }
}
