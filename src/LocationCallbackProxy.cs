/*
 * Turns a Java location into an AGGPS.Location and queues the stored callback through
 * GoodiesSceneHelper instead of calling it at once.
 */
using System;
using BravoMex.AndroidGoodies;
using BravoMex.AndroidGoodies.Internal;
using UnityEngine;

internal class LocationCallbackProxy
{
	private readonly Action<AGGPS.Location> _onLocationChanged;

	private static bool _hashCodeCalled;

	private void OnLocationChanged(AndroidJavaObject locationObject)
	{
		AGGPS.Location location = AGGPS.LocationFromAJO(locationObject);
		GoodiesSceneHelper.Queue(() => _onLocationChanged(location));
	}

	private int hashCode()
	{
		_hashCodeCalled = true;
		return GetHashCode();
	}

	private bool IsProxyFor(AndroidJavaObject javaObject)
	{
		// The flag is static and shared by every proxy; it is true afterward only if hashCode
		// below ran during the Java call.
		_hashCodeCalled = false;
		javaObject.Call<int>("hashCode");
		return _hashCodeCalled;
	}
}
