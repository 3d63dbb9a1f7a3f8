/*
 * Declares an enum with no members, so zero names no haptic kind.
 */
namespace MoreMountains.NiceVibrations
{
    public enum HapticKind
    {
    }
}
