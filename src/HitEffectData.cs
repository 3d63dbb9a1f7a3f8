/*
 * Serializable pairing of a hit sound index with a hit effect prefab transform.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HitEffectData {
    public SoundIndex hitSound;
    public Transform hitPrefab;
}
