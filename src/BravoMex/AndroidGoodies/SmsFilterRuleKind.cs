/*
 * Declares an empty enum, so zero and any cast integer name no member.
 */
namespace BravoMex.AndroidGoodies
{
    public enum SmsFilterRuleKind
    {
    }
}
