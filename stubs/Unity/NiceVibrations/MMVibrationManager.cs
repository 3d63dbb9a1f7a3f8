// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations.MMVibrationManager): there is no device to
// vibrate, so each call only writes to the log. HapticTypes is the game's own enum (src/MoreMountains).
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Haptic(System.Enum type)
        {
            Debug.Log("Vibration: Haptic " + type);
        }

        public static void AndroidVibrate(long milliseconds, int amplitude)
        {
            Debug.Log("Vibration: AndroidVibrate " + milliseconds + " ms, amplitude " + amplitude);
        }

        public static void AndroidCancelVibrations()
        {
            Debug.Log("Vibration: AndroidCancelVibrations");
        }
    }
}
