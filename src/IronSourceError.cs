/*
 * Wraps JSON parsing so that a null string returns null without reaching the parser, and holds an
 * ad error's code and description.
 */
namespace IronSourceJSON
{
    // this class is a wrapper for IronSourceJSON.Json. 
    public static class JsonHelper
    {
        public static object Deserialize(string json)
        {
            return null != json ? Json.Deserialize(json) : null;
        }

        public static string Serialize(object obj)
        {
            return Json.Serialize(obj);
        }
    }
}

public class IronSourceError
{

    private string description;
    private int code;

    public override string ToString()
    {
        // A code of 5 with description "x" formats as "5 : x".
        return code + " : " + description;
    }

    public string getDescription()
    {
        return description;
    }

    public int getErrorCode()
    {
        return code;
    }

    /// <summary>
    /// Returns the same field as getErrorCode.
    /// </summary>
    public int getCode()
    {
        return code;
    }
}
