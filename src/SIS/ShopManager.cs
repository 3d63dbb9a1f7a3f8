/*
 * Ensures an IAPManager exists; if none is found, it loads and instantiates the IAPManager prefab
 * from Resources, then runs its scene-loaded handler for the active scene.
 */
using System.Collections.Generic;
using SIS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;


namespace SIS
{
    public class ShopManager : MonoSingleton<ShopManager>
    {
        private System.Collections.IEnumerator IAPManagerCheck()
        {
            if (IAPManager.GetInstance())
                yield break;
            Debug.LogWarning(
                "ShopManager: Could not find IAPManager prefab. Have you placed it in the first scene of your app and started from there? Instantiating copy...");
            GameObject gameObject = Instantiate(Resources.Load("IAPManager", typeof(GameObject))) as GameObject;
            // Removes the suffix Unity appends to instantiated copies, so the object keeps the
            // prefab's name.
            gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
            yield return new WaitForEndOfFrame();
            // The new copy did not exist when the current scene loaded, so its handler is called
            // by hand as if the active scene had just loaded in single mode.
            IAPManager.GetInstance().OnSceneWasLoaded(
                SceneManager.GetActiveScene(),
                LoadSceneMode.Single
            );
            yield return new WaitForEndOfFrame();
        }
    }
}
