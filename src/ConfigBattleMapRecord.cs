/*
 * Serializable battle map row (id, name, prefab) and its BNDataTable wrapper class.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBattleMapRecord
{
	public int id;
	public string name;
	public string prefab;
}
public class ConfigBattleMap : BNDataTable<ConfigBattleMapRecord>
{
}
