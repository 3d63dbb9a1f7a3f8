/*
 * Table of ConfigGameModeRecord rows; all its behaviour comes from the BNDataTable base.
 */
using UnityEngine;

public class ConfigGameMode : BNDataTable<ConfigGameModeRecord>
{
}
