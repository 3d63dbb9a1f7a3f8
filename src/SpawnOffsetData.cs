/*
 * Serializable pairing of a prefab transform with a position offset vector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SpawnOffsetData {
    public Transform prefab;
    public Vector3 offset;
}
