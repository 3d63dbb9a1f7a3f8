/*
 * Declares an enum with no members, so every value, including zero, names no member.
 */
namespace BravoMex.AndroidGoodies
{
    public enum ChannelStatusKind
    {
    }
}
