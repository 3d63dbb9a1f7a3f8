/*
 * Serializable projectile skill settings with the same fields as ChargeAttackData except the
 * random placement flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ProjectileSkillData {
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public string animationName;
    public float kiCost;
    public bool isShowAura;
    public int numProjectile;
    public ParticleEffect chargeAuraPrefab;
}
