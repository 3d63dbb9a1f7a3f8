/*
 * Serializable battle state: fighter indexes, a result list, a round counter, first-win mode flags
 * and the current difficulty.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
internal class BattleSession {
    /// <summary>
    /// Fighter indexes are strings, like the string fighter list in AccountSaveData.
    /// </summary>
    public string[] FighterListIndex;
    public List<int> ResultList;
    public int Round;
    public List<bool> IsFirstWinMode;
    public GameDifficult CurrentDifficult;
}
