/*
 * Serializable record holding one claimed day, kept as a string rather than a number.
 */
using System;

[System.Serializable]
internal class ClaimHistory {
    public string ClaimedDay;
}
