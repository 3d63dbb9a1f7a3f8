/*
 * Serializable charged attack settings: projectile, timings, push speed, animation name, ki cost
 * and an aura flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChargeAttackBasicData {
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public string animationName;
    public float kiCost;
    public bool isShowAura;
}
