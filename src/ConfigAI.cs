/*
 * Table of AI records, filtered by their diffcult field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConfigAI : BNDataTable<ConfigAIRecord>
{
	public List<ConfigAIRecord> GetAiLevel(int difficult)
	{
		// Returns every record whose diffcult equals the argument, or an empty list when none
		// match.
		return this.records.FindAll(s => s.diffcult == difficult);
	}
}
