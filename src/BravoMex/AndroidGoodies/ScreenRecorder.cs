/*
 * StopRecording runs AGUtils.IsNotAndroidCheck and then reports false without using the recorder
 * field.
 */
using BravoMex.AndroidGoodies.Internal;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
	public static class ScreenRecorder
	{
		private static AndroidJavaObject recorder;

		[PublicAPI]
		public static bool StopRecording()
		{
			AGUtils.IsNotAndroidCheck();
			return false;
		}
	}
}
