/*
 * Serializable player progress: play days, bought IAP pack names, IAP totals, ad count, tutorial
 * flags and remaining trial time.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
internal class PlayerSaveData {
    public int LastPlayDay;
    /// <summary>
    /// With no initializer, this list stays null until deserialization or code assigns it.
    /// </summary>
    public List<string> BoughtIAPPacks;
    public int TotalIAPSpent;
    public int PlayDay;
    public int IAPCount;
    public int AdsCount;
    public bool ShowControlTutorial;
    public bool ShowControlPopup;
    public int TrialTimeRemain;
}
