/*
 * Serializable attack move tuning: top speed, friction, three timing values and the attack sound.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AttackMoveData {
    public float spdMax;
    public SoundIndex atkSound;
    public float friction;
    public float moveTime;
    public float endTime;
    public float changeTime;
}
