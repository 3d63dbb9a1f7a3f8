/*
 * Drives Wi-Fi by calling Java methods by name on AGSystemService.WifiService through the
 * AndroidGoodiesExtensions CallBool and CallInt helpers. It also answers connectivity queries.
 * IsWifiConnected and IsMobileConnected turn their question into a type code for IsConnected. The
 * remaining queries run AGUtils.IsNotAndroidCheck and return null, 0 or false.
 */
using BravoMex.AndroidGoodies.Internal;
using JetBrains.Annotations;

namespace BravoMex.AndroidGoodies
{
  public static partial class NetworkControl
  {
    /// <summary>
    /// Connection type codes passed to IsConnected by IsWifiConnected and
    /// IsMobileConnected.
    /// </summary>
    private const int ConnectionTypeMobile = 0;
    private const int ConnectionTypeWifi = 1;

    [PublicAPI]
    public static void Disconnect()
    {
      // The bool result is dropped, so callers never learn whether the disconnect succeeded.
      AndroidGoodiesExtensions.CallBool(AGSystemService.WifiService, "disconnect");
    }

    [PublicAPI]
    public static void AddNetwork(AGNetwork.WifiConfiguration config)
    {
      // config.ajo is the Java object handed to addNetwork. The int it returns is dropped, so
      // callers get no network id from here to pass later to EnableNetwork or DisableNetwork.
      AndroidGoodiesExtensions.CallInt(AGSystemService.WifiService, "addNetwork", config.ajo);
    }

    [PublicAPI]
    public static void DisableNetwork(int networkId)
    {
      AndroidGoodiesExtensions.CallBool(AGSystemService.WifiService, "disableNetwork", networkId);
    }

    [PublicAPI]
    public static void SetWifiEnabled(bool isEnabled)
    {
      AndroidGoodiesExtensions.CallBool(AGSystemService.WifiService, "setWifiEnabled", isEnabled);
    }

    [PublicAPI]
    public static void EnableNetwork(int networkId, bool attemptConnection)
    {
      // Arguments reach the Java method in this order: networkId first, then attemptConnection.
      AndroidGoodiesExtensions.CallBool(AGSystemService.WifiService, "enableNetwork", networkId, attemptConnection);
    }

    public static bool IsWifiConnected()
    {
      return IsConnected(ConnectionTypeWifi);
    }

    public static bool IsMobileConnected()
    {
      return IsConnected(ConnectionTypeMobile);
    }

    public static string EthernetMacAddress
    {
      get
      {
        AGUtils.IsNotAndroidCheck();
        return null;
      }
    }

    public static int GetWifiSignalLevel()
    {
      AGUtils.IsNotAndroidCheck();
      return 0;
    }

    public static bool IsInternetAvailable()
    {
      AGUtils.IsNotAndroidCheck();
      return false;
    }
  }
}
