/*
 * Groups IAPObject items under an id and a name, with a foldout flag.
 */
using System.Collections.Generic;
using System;

namespace SIS
{
    [Serializable]
    public class IAPProductGroup
    {
        public string id;
        public string name;
        public List<IAPObject> items;
        public bool foldout;
    }
}
