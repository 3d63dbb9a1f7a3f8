/*
 * Holds SMS filter settings as plain fields: a client prefix, destination port and originating
 * numbers, plus an AndroidJavaObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
    public class SmsFilterSettings
    {
        public AndroidJavaObject JavaObject;
        public string clientPrefix;

        public VisualVoicemailSmsFilterSettings.DestinationPort destinationPort;

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<string> originatingNumbers;
    }
}
