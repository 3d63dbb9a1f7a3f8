/*
 * Declares an enum with no members, so its default value zero names none.
 */
namespace RalraLia.IAP
{
    public enum PurchaseStatus
    {
    }
}
