/*
 * Serializable idle state tuning: wait, change and end times plus a ki cost.
 */
using System;
using UnityEngine;

[System.Serializable]
public class IdleStateData {
    public float waitTime;
    public float changeTime;
    public float endTime;
    public float kiCost;
}
