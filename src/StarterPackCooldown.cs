/*
 * Counts down the 24 hours of the starter pack offer from its saved start time and updates a text
 * once a second. It hides itself if the pack is bought or the time is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackCooldown : MonoBehaviour
{
    public Text CooldownText;
    bool isStart;

    void Start()
    {
        // Unity calls OnEnable before Start on the first activation, so the flag stops that first
        // call from loading. It lets only later re-enables reload.
        isStart = true;
        LoadCurrentTime();
    }

    void OnEnable()
    {
        if (!isStart)
        {
            return;
        }

        LoadCurrentTime();
    }

    string GetStringFromTime(int time)
    {
        // For example, 3725 seconds gives 01:02:05. Hours are not wrapped at 24.
        int seconds = time % 60;
        int minutes = time / 60 % 60;
        int hours = (time / 3600);
        
        return string.Format ("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }

    IEnumerator CountdownRoutine()
    {
        double t = 0;
        //Use while to loop coroutine 
        while (t >= 0)
        {
            // The remaining time is recomputed from the clock on each pass instead of being
            // decremented, so any drift in the one-second waits does not build up.
            t = 24 * 3600.0 - (DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds;
            if (CooldownText != null)
            {
                CooldownText.text = GetStringFromTime((int)t);
            }
            // for wait of on second.
            yield return new WaitForSeconds(1);
        }
    }

    void LoadCurrentTime()
    {
        if (GameDataManager.I.IsBoughtIAPPack("com.dragon.starterpack"))
        {
            gameObject.SetActive(false);
            return;
        }

        if ((DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds >= 1 * 24 * 3600)
        {
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(CountdownRoutine());
        }
    }
}
