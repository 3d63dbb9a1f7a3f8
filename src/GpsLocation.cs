/*
 * Holds one position fix. Latitude, longitude, accuracy and timestamp are readonly, so they are
 * fixed at construction, while speed, bearing, altitude and the mock flag can be changed later.
 * Each optional reading has its own Has flag, set separately from the value, so nothing here keeps
 * the two in step. DistanceTo measures from this fix to an AGGPS.Location, and ToString prints
 * every field.
 */
using BravoMex.AndroidGoodies;
using JetBrains.Annotations;
using UnityEngine;

internal sealed class GpsLocation
{
	private readonly double _latitude;

	private readonly double _longitude;

	private readonly bool _hasAccuracy;

	private readonly float _accuracy;

	private readonly long _timestamp;

	private bool _hasSpeed;

	private float _speed;

	private bool _hasBearing;

	private float _bearing;

	private bool _hasAltitude;

	private double _altitude;

	private bool _isFromMockProvider;

	public double Latitude
	{
		get
		{
			return _latitude;
		}
	}

	public double Longitude
	{
		get
		{
			return _longitude;
		}
	}

	public bool HasAccuracy
	{
		get
		{
			return _hasAccuracy;
		}
	}

	public float Accuracy
	{
		get
		{
			return _accuracy;
		}
	}

	public float Speed
	{
		get
		{
			return _speed;
		}
		set
		{
			_speed = value;
		}
	}

	public bool HasBearing
	{
		get
		{
			return _hasBearing;
		}
		set
		{
			_hasBearing = value;
		}
	}

	public bool HasAltitude
	{
		get
		{
			return _hasAltitude;
		}
		set
		{
			_hasAltitude = value;
		}
	}

	public double Altitude
	{
		get
		{
			return _altitude;
		}
		set
		{
			_altitude = value;
		}
	}

	public bool IsFromMockProvider
	{
		get
		{
			return _isFromMockProvider;
		}
		set
		{
			_isFromMockProvider = value;
		}
	}

	public bool HasSpeed
	{
		get
		{
			return _hasSpeed;
		}
		set
		{
			_hasSpeed = value;
		}
	}

	public long Timestamp
	{
		get
		{
			return _timestamp;
		}
	}

	[PublicAPI]
	public float DistanceTo(AGGPS.Location destination)
	{
		// DistanceBetween gets a one-element array as its output slot; the array starts at 0, so
		// if nothing is written there the method returns 0.
		float[] array = new float[1];
		BravoMex.AndroidGoodies.AGGPS.DistanceBetween(_latitude, _longitude, destination.Latitude, destination.Longitude, array);
		return array[0];
	}

	public override string ToString()
	{
		// The twelve placeholders follow the argument order exactly, so adding a field means
		// updating both the format string and the argument list.
		return string.Format("[Location: Latitude={0}, Longitude={1}, HasAccuracy={2}, Accuracy={3}, Timestamp={4}, HasSpeed={5}, Speed={6}, HasBearing={7}, Bearing={8}, HasAltitude={9}, Altitude={10}, IsFromMockProvider={11}]", Latitude, Longitude, HasAccuracy, Accuracy, Timestamp, HasSpeed, Speed, HasBearing, Bearing, HasAltitude, Altitude, IsFromMockProvider);
	}

	public float Bearing
	{
		get
		{
			return _bearing;
		}
		set
		{
			_bearing = value;
		}
	}
}
