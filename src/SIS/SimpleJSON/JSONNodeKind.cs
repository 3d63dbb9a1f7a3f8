/*
 * Declares an empty enum, so zero and any cast integer name no member.
 */
namespace SIS.SimpleJSON
{
    public enum JSONNodeKind
    {
    }
}
