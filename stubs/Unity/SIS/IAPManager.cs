// Stand-in for the store behind Simple IAP System (SIS.IAPManager): no store is reached. Every purchase comes
// back unpaid (cancelled) unless a test has set TestPays, which only tests do.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace SIS
{
    public class IAPManager : MonoBehaviour
    {
        public static bool TestPays;

        public static event Action<string> purchaseSucceededEvent;
        public static event Action<string, PurchaseFailureReason> purchaseFailedEvent;

        private static IAPManager instance;

        public static IAPManager GetInstance()
        {
            return instance;
        }

        public static void PurchaseProduct(string productId)
        {
            if (TestPays)
            {
                Debug.Log("IAPManager: purchase of " + productId + " paid (test)");
                purchaseSucceededEvent?.Invoke(productId);
                return;
            }
            Debug.Log("IAPManager: purchase of " + productId + " not paid");
            purchaseFailedEvent?.Invoke(productId, PurchaseFailureReason.UserCancelled);
        }

        public void OnSceneWasLoaded(Scene scene, LoadSceneMode mode)
        {
            Debug.Log("IAPManager: scene " + scene.buildIndex + " loaded (" + mode + ")");
        }

        private void Awake()
        {
            instance = this;
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        UserCancelled
    }
}
