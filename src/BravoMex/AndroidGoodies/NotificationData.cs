/*
 * Wraps a Java notification object and reads its fields on demand: each property calls the
 * matching Java getter on the held object whenever it is read, and nothing is cached. The Read
 * methods just return those properties. The two icon properties go through LoadIconTexture, which
 * turns the icon's URI into a texture. The Java object must be assigned, through AJO or
 * SetJavaObject, before any getter is used.
 */
using BravoMex.AndroidGoodies.Internal;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
    public class NotificationData
    {
        /// <summary>
        /// The single wrapped reference. The AJO setter and SetJavaObject both write it, and every
        /// getter reads through it.
        /// </summary>
        private AndroidJavaObject _javaObject;

        public AndroidJavaObject AJO
        {
            get { return _javaObject; }
            set { _javaObject = value; }
        }

        public Notification.BadgeIcon BadgeIconType
        {
            // The Java int is cast straight to the enum, so a value the enum doesn't declare still
            // casts without error.
            get { return (Notification.BadgeIcon) AJO.CallInt("getBadgeIconType"); }
        }

        public string ChannelId
        {
            get { return AJO.CallStr("getChannelId"); }
        }

        public string Group
        {
            get { return AJO.CallStr("getGroup"); }
        }

        public Notification.GroupAlert GroupAlertBehaviour
        {
            // The Java method name keeps the "Behavior" spelling even though the property says
            // "Behaviour".
            get { return (Notification.GroupAlert) AJO.CallInt("getGroupAlertBehavior"); }
        }

        public Texture2D LargeIcon
        {
            get { return LoadIconTexture("getLargeIcon"); }
        }

        public Texture2D SmallIcon
        {
            get { return LoadIconTexture("getSmallIcon"); }
        }

        public long TimeoutAfter
        {
            get { return AJO.CallLong("getTimeoutAfter"); }
        }

        public string SortKey
        {
            get { return AJO.CallStr("getSortKey"); }
        }

        [PublicAPI]
        public static Notification.Action CreateOpenUrlAction(string url, string iconName, string buttonName)
        {
            // The URL is parsed into a Java URI and attached to a VIEW intent, so the button hands
            // the URL to whatever handles it.
            AndroidJavaObject uri = AndroidUri.Parse(url);
            AndroidIntent intent = new AndroidIntent("android.intent.action.VIEW");
            intent.SetData(uri);
            // iconName is resolved as an app drawable resource by name.
            return new Notification.Action.Builder(R.GetAppDrawableId(iconName), buttonName, intent).Build();
        }

        public Notification.GroupAlert ReadGroupAlert()
        {
            return GroupAlertBehaviour;
        }

        public void SetJavaObject(AndroidJavaObject value)
        {
            _javaObject = value;
        }

        public AndroidJavaObject GetJavaObject()
        {
            return _javaObject;
        }

        public Notification.BadgeIcon ReadBadgeIconType()
        {
            return BadgeIconType;
        }

        public string ReadChannelId()
        {
            return ChannelId;
        }

        public string ReadGroup()
        {
            return Group;
        }

        public Texture2D ReadLargeIconTexture()
        {
            return LargeIcon;
        }

        public Texture2D ReadSmallIconTexture()
        {
            return SmallIcon;
        }

        public string ReadSortKey()
        {
            return SortKey;
        }

        public long ReadTimeoutAfter()
        {
            return TimeoutAfter;
        }

        private Texture2D LoadIconTexture(string getterName)
        {
            // getterName must name a Java method returning an icon whose URI can be read; the
            // texture is loaded from that URI string. A notification without that icon has none.
            AndroidJavaObject icon = AJO.CallAJO(getterName);
            // A missing icon returns null here instead of reaching the getUri call.
            if (icon == null)
            {
                return null;
            }
            // The icon's URI string is what the texture loader reads.
            string uri = icon.CallAJO("getUri").JavaToString();
            return AGFileUtils.ImageUriToTexture2D(uri);
        }
    }
}
