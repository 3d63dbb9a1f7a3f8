/*
 * Serializable charge skill settings: projectile, timings, push speed, ki cost, animation name and
 * an aura flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChargeSkillData {
    public Projectile projectile;
    /// <summary>
    /// Unlike the charge attack types, effects come as arrays, so one phase can list several
    /// effects.
    /// </summary>
    public ParticleEffect[] prepareFx;
    public ParticleEffect[] auraFx;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public float kiCost;
    public string animationName;
    public bool isShowAura;
}
