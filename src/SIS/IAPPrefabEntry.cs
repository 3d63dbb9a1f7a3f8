/*
 * Links a serializable entry id to a prefab and an IAPContainer parent.
 */
using System;

namespace SIS {
    [Serializable]
    public class IAPPrefabEntry {

        public string id;
        public UnityEngine.GameObject prefab;
        public IAPContainer parent;

    }
}
