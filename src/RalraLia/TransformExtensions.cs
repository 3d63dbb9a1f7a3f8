using UnityEngine;

namespace RalraLia
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Depth-first search of the children, grandchildren and so on for the first one named
        /// name; null when there is none.
        /// </summary>
        public static Transform FindDeepChild(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = child.FindDeepChild(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
