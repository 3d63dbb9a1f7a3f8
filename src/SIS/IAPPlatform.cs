/*
 * Numbers store platforms with explicit values; 6 is skipped, so FacebookStore is 7, while None is
 * -1 and GooglePlay is the zero default.
 */
namespace SIS
{
    public enum IAPPlatform
    {
        None = -1,
        GooglePlay = 0,
        AppleAppStore = 1,
        MacAppStore = 2,
        WinRT = 3,
        AmazonApps = 4,
        SamsungApps = 5,
        FacebookStore = 7,
        OculusStore = 8,
        SteamStore = 9
    }
}
