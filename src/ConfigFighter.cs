/*
 * Table class binding BNDataTable to ConfigFighterRecord rows, adding no members of its own.
 */
using UnityEngine;

public class ConfigFighter : BNDataTable<ConfigFighterRecord>
{

}
