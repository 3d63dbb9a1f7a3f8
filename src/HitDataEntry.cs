/*
 * Serializable definition of one hit: index name, type, direction, damage, effect, sound, push
 * force, friction, stun and move times, and counter and block-break flags.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HitDataEntry {
    public HitDataIndexName index;
    public HitType hitType;
    public HitDirection hitDirection;
    /// <summary>
    /// Damage is an int, so fractional damage values cannot be stored.
    /// </summary>
    public int dame;
    public Transform hitFx;
    public SoundIndex hitSound;
    public float pushForce;
    public float friction;
    public float stunTime;
    public float moveTime;
    public bool canCounter;
    public bool canBreakBlock;
}
