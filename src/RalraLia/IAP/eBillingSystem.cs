/*
 * Declares product types and billing systems; because Invalid is -1, default(eBillingSystem) is
 * SimpleIAPSystem.
 */
namespace RalraLia.IAP
{
    public enum eProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum eBillingSystem
    {
        Invalid = -1,
        SimpleIAPSystem = 0,
        SDKBOXIAP
    }
}
