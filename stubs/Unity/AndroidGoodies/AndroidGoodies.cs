// Stand-in for the Android Goodies plug-in (BravoMex.AndroidGoodies): this is not Android, so device checks
// answer "none" (0, false, null) and the enums the game's fragments name carry no values of their own.
using System;
using System.Collections.Generic;
using BravoMex.AndroidGoodies.Internal;
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
    public static class AGDeviceInfo
    {
        public static int SDK_INT
        {
            get { return 0; }
        }
    }

    public static class AGPermissions
    {
        public enum PermissionStatus
        {
        }

        public class PermissionRequestResult
        {
            public string Permission { get; private set; }

            public PermissionStatus Status { get; private set; }

            public bool ShouldShowRequestPermissionRationale { get; private set; }

            public static PermissionRequestResult FromJson(Dictionary<string, object> serialized)
            {
                return new PermissionRequestResult
                {
                    Permission = JsonUtils.GetStr(serialized, "permission"),
                    ShouldShowRequestPermissionRationale = (bool)serialized["shouldShowRequestPermissionRationale"],
                    Status = (PermissionStatus)(long)serialized["result"]
                };
            }
        }
    }

    public static class AGGPS
    {
        public class Location
        {
            public double Latitude { get; set; }

            public double Longitude { get; set; }
        }

        // Great-circle distance in metres into results[0].
        public static void DistanceBetween(double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
        {
            double toRadians = Math.PI / 180.0;
            double dLat = (endLatitude - startLatitude) * toRadians;
            double dLon = (endLongitude - startLongitude) * toRadians;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(startLatitude * toRadians) * Math.Cos(endLatitude * toRadians) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Works on a sphere of radius 6,371,000 m (haversine) and writes only results[0].
            // Android's Location.distanceBetween works on the WGS84 ellipsoid, and when the array
            // is longer it also writes the initial and final bearings into results[1] and
            // results[2]; this stub leaves those elements untouched.
            results[0] = (float)(2 * 6371000.0 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }

        public static Location LocationFromAJO(AndroidJavaObject locationObject)
        {
            return null;
        }
    }

    public static class AGNetwork
    {
        public class WifiConfiguration
        {
            public AndroidJavaObject ajo;
        }
    }

    public class Notification
    {
        public enum BadgeIcon
        {
        }

        public enum GroupAlert
        {
        }

        public class Action
        {
            public enum SemanticAction
            {
            }

            public AndroidJavaObject AJO;

            public Action(AndroidJavaObject ajo)
            {
                AJO = ajo;
            }

            public class Builder
            {
                private readonly AndroidJavaObject ajo;

                public Builder(int iconId, string title, AndroidIntent intent)
                {
                    ajo = new AndroidJavaObject("android.app.Notification$Action$Builder", iconId, title, intent.AJO);
                }

                public Action Build()
                {
                    return new Action(ajo.CallAJO("build"));
                }
            }
        }

        public class MessagingStyle
        {
            public class Message
            {
                public AndroidJavaObject AJO;
            }
        }
    }

    public class AudioAttributes
    {
        public enum Usage
        {
        }

        public enum ContentType
        {
        }

        [Flags]
        public enum Flags
        {
        }

        public readonly Usage usage;
        public readonly ContentType contentType;
        public readonly Flags flags;

        public AudioAttributes(Usage usage, ContentType contentType, Flags flags)
        {
            this.usage = usage;
            this.contentType = contentType;
            this.flags = flags;
        }
    }

    public static class CellInfo
    {
        public enum Connection
        {
        }
    }

    public static class IccOpenLogicalChannelResponse
    {
        public enum Status
        {
        }
    }

    public static class VisualVoicemailSmsFilterSettings
    {
        public enum DestinationPort
        {
        }
    }
}
