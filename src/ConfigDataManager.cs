/*
 * Loads five config tables from Resources into static fields, one after another inside a
 * coroutine, and then runs the callback. Other code reads the tables through these static fields,
 * so each field stays null until InitData reaches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConfigDataManager : SingletonMono<ConfigDataManager>
{
    public static ConfigBattleMap configBattleMap;
    public static ConfigFighter configFighter;
    public static ConfigAI configAI;
    public static ConfigGameMode configGameMode;
    public static ConfigDailyMission configDailyMission;

    public void Init(System.Action callBack)
    {
        StartCoroutine(InitData(callBack));
    }

    private IEnumerator InitData(System.Action callBack)
    {
        configBattleMap = Resources.Load("DataTable/ConfigBattleMap", typeof(ScriptableObject)) as ConfigBattleMap;
        // An asset that is missing or of another type casts to null, and the coroutine then waits
        // one frame at a time. The callback runs only after all five tables are non-null.
        while (!configBattleMap)
        {
            yield return null;
        }

        configFighter = Resources.Load("DataTable/ConfigFighter", typeof(ScriptableObject)) as ConfigFighter;
        while (!configFighter)
        {
            yield return null;
        }

        configAI = Resources.Load("DataTable/ConfigAI", typeof(ScriptableObject)) as ConfigAI;
        while (!configAI)
        {
            yield return null;
        }

        configGameMode = Resources.Load("DataTable/ConfigGameMode", typeof(ScriptableObject)) as ConfigGameMode;
        while (!configGameMode)
        {
            yield return null;
        }

        configDailyMission = Resources.Load("DataTable/ConfigDailyMission", typeof(ScriptableObject)) as ConfigDailyMission;
        while (!configDailyMission)
        {
            yield return null;
        }

        // The callback is optional, and a null callback is skipped.
        if (callBack != null) callBack();
    }
}
