/*
 * Serializable arena record with an id, a name and a prefab given as a string.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ArenaEntry {
    public int id;
    public string name;
    public string prefab;
}
