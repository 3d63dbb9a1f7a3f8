/*
 * Serializable store of used gift codes, starting as an empty list.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
internal class GiftCodeSave {
    /// <summary>
    /// A List allows repeated entries, so any check against reusing a code has to happen before
    /// adding.
    /// </summary>
    public List<string> UsedGiftCode = new List<string>();
}
