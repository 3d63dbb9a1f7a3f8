/*
 * HasFlashlight asks AGUtils.HasSystemFeature about the camera flash. This class's own
 * HasSystemFeature runs the check and returns false.
 */
using BravoMex.AndroidGoodies.Internal;
using JetBrains.Annotations;

internal static class SystemFeatures
{
    public static bool HasFlashlight { get {
      return AGUtils.HasSystemFeature("android.hardware.camera.flash"); } }

    [PublicAPI]
    public static bool HasSystemFeature(string feature)
    {
        AGUtils.IsNotAndroidCheck();
        return false;
    }
}
