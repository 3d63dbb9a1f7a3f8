/*
 * Declares an empty enum, so zero and any cast integer name no member.
 */
namespace RalraLia.IAP
{
    public enum StoreEventKind
    {
    }
}
