/*
 * Picks a random frame delay from minFrame up to, but excluding, maxFrame.
 */
using UnityEngine;
using System;

[Serializable]
public class DelayAction
{
    public int minFrame;
    public int maxFrame;

    public int delay
    {
        get

        {
            return UnityEngine.Random.Range(minFrame, maxFrame);

        }
    }

}
