/*
 * Declares an enum with no members, so zero names no transaction kind.
 */
namespace SIS
{
    public enum IAPTransactionKind
    {
    }
}
