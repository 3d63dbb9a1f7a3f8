/*
 * Serializable charged attack settings with the same fields as ChargeAttackBasicData, repeated
 * here rather than inherited.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChargeAttackData {
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public string animationName;
    public float kiCost;
    public bool isShowAura;
    /// <summary>
    /// These three fields add a projectile count, a random placement flag and a charge aura prefab
    /// to the basic set.
    /// </summary>
    public int numProjectile;
    public bool randomPos;
    public ParticleEffect chargeAuraPrefab;
}
