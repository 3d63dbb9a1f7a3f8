// Stand-in for Simple IAP System's product entry (SIS.IAPObject) and shop container (SIS.IAPContainer).
using System;
using UnityEngine;

namespace SIS
{
    [Serializable]
    public class IAPObject
    {
        public string id;
    }

    public class IAPContainer : MonoBehaviour
    {
    }
}
