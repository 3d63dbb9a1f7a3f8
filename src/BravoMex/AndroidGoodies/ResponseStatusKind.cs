/*
 * Declares an enum with no members, so its default value zero names none.
 */
namespace BravoMex.AndroidGoodies
{
    public enum ResponseStatusKind
    {
    }
}
