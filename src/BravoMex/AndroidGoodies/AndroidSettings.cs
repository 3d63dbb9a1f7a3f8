/*
 * Wraps Android settings screens and system-setting queries. Each method runs
 * AGUtils.IsNotAndroidCheck and then ends without further work: the openers return nothing, the
 * capability checks return false, and the brightness getter returns a fixed constant.
 */
using System;
using BravoMex.AndroidGoodies.Internal;

namespace BravoMex.AndroidGoodies
{
	public static class AndroidSettings
	{
		public static float GetSystemScreenBrightness()
		{
			AGUtils.IsNotAndroidCheck();
			// The constant comes back as written, not as a measured brightness.
			return -304f;
		}

		public static void OpenModifySystemSettingsActivity(Action onFailure)
		{
			AGUtils.IsNotAndroidCheck();
		}

		public static void OpenSettingsScreen(string action)
		{
			AGUtils.IsNotAndroidCheck();
		}

		public static void OpenApplicationDetailsSettings(string package)
		{
			AGUtils.IsNotAndroidCheck();
		}

		/// <summary>
		/// Both capability queries answer false after the check, so callers that wait for true will
		/// not go ahead.
		/// </summary>
		public static bool CanWriteSystemSettings()
		{
			AGUtils.IsNotAndroidCheck();
			return false;
		}

		public static void OpenSettings()
		{
			AGUtils.IsNotAndroidCheck();
		}

		private static void SetSystemScreenBrightness(float brightness)
		{
			AGUtils.IsNotAndroidCheck();
		}

		public static bool CanOpenSettingsScreen(string action)
		{
			AGUtils.IsNotAndroidCheck();
			return false;
		}

		public static void OpenNotificationChannelSettings(string channelId)
		{
			AGUtils.IsNotAndroidCheck();
		}
	}
}
