/*
 * Serializable prefab transform plus offset, with the same fields as SpawnOffsetData.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SpawnPointData {
    public Transform prefab;
    public Vector3 offset;
}
