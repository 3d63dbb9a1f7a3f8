/*
 * Exposes each ad unit name as a read-only static property that returns a fixed lowercase string.
 */
using IronSourceJSON;

public static class IronSourceAdUnits
{
    public static string REWARDED_VIDEO
    {
        get
        {
            return "rewardedvideo";
        }
    }

    public static string INTERSTITIAL
    {
        get
        {
            return "interstitial";
        }
    }

    public static string OFFERWALL
    {
        get
        {
            return "offerwall";
        }
    }

    public static string BANNER
    {
        get
        {
            return "banner";
        }
    }
}
