/*
 * Serializable recovery tuning: a recovery speed, a wait time and tranformTime.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RecoveryData {
    public float recoverySpd;
    public float waitTime;
    public float tranformTime;
}
