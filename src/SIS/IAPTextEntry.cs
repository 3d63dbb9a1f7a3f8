/*
 * Holds a serializable text entry with an integer target, label text and next id.
 */
using System;

namespace SIS
{
    [Serializable]
    public class IAPTextEntry
    {
        public string entry;
        public int target;
        public string labelText;

        public string nextId;
    }
}
