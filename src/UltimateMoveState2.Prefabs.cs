using System.Collections.Generic;
using UnityEngine;

public partial class UltimateMoveState2
{
	private void AddPrefabs()
	{
		prepareFxSpawn = new List<Transform>();
		auraFxSpawn = new List<Transform>();
	}
}
