/*
 * Serializable attack tuning with separate push and attack sounds, three timing values, top speed
 * and friction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AttackSoundData {
    public SoundIndex pushSound;
    public SoundIndex atkSound;
    public float moveTime;
    public float endMoveTime;
    public float endAtkTime;
    public float spdMax;
    public float friction;
}
