/*
 * Serializable pairing of an effect prefab Transform with a Vector3 offset.
 */
using System;
using UnityEngine;

[Serializable]
public class FighterEffectItem
{
	public Transform prefab;
	public Vector3 offset;
}
