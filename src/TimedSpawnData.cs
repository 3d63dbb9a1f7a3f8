/*
 * Serializable spawn entry: a prefab and offset plus a creation time and an auto-destroy flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TimedSpawnData {
    public Transform prefab;
    public float timeCreate;
    public Vector3 offset;
    public bool isAutoDestroy;
}
