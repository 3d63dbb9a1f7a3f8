/*
 * Serializable account record whose defaults give each new instance a fresh random UDID, zero
 * diamonds and ten fighter entries.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
internal class AccountSaveData {
    /// <summary>
    /// Guid.NewGuid runs on every construction, so two fresh instances never share a UDID unless
    /// the field is overwritten.
    /// </summary>
    public string UDID = Guid.NewGuid().ToString();
    public int Diamond = 0;
    /// <summary>
    /// The default fighter list holds the strings "0" through "9", stored as text rather than as
    /// ints.
    /// </summary>
    public List<string> Fighter = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
}
