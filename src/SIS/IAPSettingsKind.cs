/*
 * Declares an enum with no members, so its default value zero names none.
 */
namespace SIS
{
    public enum IAPSettingsKind
    {
    }
}
