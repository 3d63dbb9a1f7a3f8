/*
 * Holds four integer inset edges alongside an AndroidJavaObject reference.
 */
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
    public class ScreenInsets
    {
        public int top;
        public int left;
        public int bottom;
        public int right;

        public AndroidJavaObject JavaObject;
    }
}
