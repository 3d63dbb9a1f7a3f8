/*
 * Receives the serialized outcome of a permission request and passes it, as an array of
 * AGPermissions.PermissionRequestResult, to the callback held in the static field.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
    public static class PermissionResultHandler
    {
        static Action<AGPermissions.PermissionRequestResult[]> onRequestPermissionResultCallback;

        /// <summary>
        /// Returns false when AGDeviceInfo.SDK_INT is 103 or more; otherwise it logs a message and
        /// returns true.
        /// </summary>
        static bool CheckIfPermissionSystemIsRequired()
        {
            if (AGDeviceInfo.SDK_INT >= 103)
                return false;

            Debug.Log("Runtime permissions on Android below version 40 are not required and this method will do nothing");
            return true;
        }

        public static void OnRequestPermissionsResult(string message)
        {
            // With no callback registered, the message is dropped without being parsed.
            if (onRequestPermissionResultCallback == null)
                return;

            var jsonResult = (Dictionary<string, object>) Json.Deserialize(message);
            // The message must be a JSON object whose result key holds a list of objects, one per
            // permission, converted in list order.
            var serializedListResult = (List<object>)jsonResult["result"];
            var listResult = new AGPermissions.PermissionRequestResult[serializedListResult.Count];
            for (int i = 0; i < listResult.Length; i++)
            {
                listResult[i] =
                    AGPermissions.PermissionRequestResult.FromJson((Dictionary<string, object>) serializedListResult[i]);
            }
            onRequestPermissionResultCallback(listResult);
        }
    }
}
