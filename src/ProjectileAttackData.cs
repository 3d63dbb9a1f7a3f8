/*
 * Serializable projectile attack tuning: speed, move, friction, end and counter times, plus
 * projectile and particle effect arrays.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ProjectileAttackData {
    public float spd;
    public float moveTime;
    public float friction;
    public float endTime;
    public float counterTime;
    public Projectile[] projectile;
    public ParticleEffect[] particleFx;
}
