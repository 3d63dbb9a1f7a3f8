/*
 * Declares an enum with no members, so zero names no container kind.
 */
namespace SIS
{
    public enum IAPContainerKind
    {
    }
}
