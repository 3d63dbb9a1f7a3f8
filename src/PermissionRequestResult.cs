/*
 * Holds one permission's outcome: its name, its status and whether a rationale should be shown.
 * FromJson sets all three once, from a dictionary that has already been deserialized.
 */
using System.Collections.Generic;
using BravoMex.AndroidGoodies;
using BravoMex.AndroidGoodies.Internal;

internal class PermissionRequestResult
{
    public string Permission
    {
        get;
        private set;
    }

    public AGPermissions.PermissionStatus Status
    {
        get;
        private set;
    }

    public bool ShouldShowRequestPermissionRationale
    {
        get;
        private set;
    }

    public string GetPermission()
    {
        return Permission;
    }

    public AGPermissions.PermissionStatus GetStatus()
    {
        return Status;
    }

    public bool GetShouldShowRequestPermissionRationale()
    {
        return ShouldShowRequestPermissionRationale;
    }

    /// <summary>
    /// Expects a dictionary with the keys permission, shouldShowRequestPermissionRationale and
    /// result; if either of the last two is missing, KeyNotFoundException is thrown. The result
    /// value is unboxed as long and cast to PermissionStatus with no range check, so a number that
    /// matches no member still becomes that numeric status.
    /// </summary>
    public static PermissionRequestResult FromJson(Dictionary<string, object> serialized)
    {
        return new PermissionRequestResult
        {
            Permission =JsonUtils.GetStr(serialized, "permission"),
            ShouldShowRequestPermissionRationale = (bool) serialized["shouldShowRequestPermissionRationale"],
            Status = (AGPermissions.PermissionStatus) (long) serialized["result"]
        };
    }

    public override string ToString()
    {
        return
            string.Format(
                "[PermissionRequestResult: Permission={0}, Status={1}, ShouldShowRequestPermissionRationale={2}]",
                Permission, Status, ShouldShowRequestPermissionRationale);
    }
}
