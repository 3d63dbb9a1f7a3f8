/*
 * Plain holder linking a skin name, an IAP index and a pack dialog.
 */
using UnityEngine;

public class IapPackData {
    public string SkinName;
    public int IAPIndex;
    public DialogIndex PackDialog;
}
