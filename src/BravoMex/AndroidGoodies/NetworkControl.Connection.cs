namespace BravoMex.AndroidGoodies
{
  public static partial class NetworkControl
  {
    // Not Android here: no connection of either type.
    private static bool IsConnected(int connectionType)
    {
      return false;
    }
  }
}
