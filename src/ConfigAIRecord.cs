/*
 * Holds one serializable row of AI tuning values: float distances for melee, defend-move and
 * strong-attack ranges, integer rates for each attack, counter, dash, skill, charge and transform
 * choice, and a float action delay.
 */
using System;
using UnityEngine;


[Serializable]
public class ConfigAIRecord
{
	public int id;
	public int diffcult;
	public float melee_range;
	public float defend_move_range;
	public float strong_atk_range;
	/// <summary>
	/// The rate fields are plain integers, and this record sets no range or total for them.
	/// </summary>
	public int defend_rate;
	public int counter_atk_rate;
	public int counter_strong_atk_rate;
	public int counter_counter_rate;
	public int counter_block_rate;
	public int block_counter_rate;
	public int melee_rate;
	public int atk_combo_rate;
	public int atk_strong_rate;
	public int counter_tate;
	public int stop_atk_rate;
	public int dash_counter_rate;
	public int dash_atk_combo_rate;
	public int dash_atk_strong_rate;
	public int dash_atk_counter_rate;
	public int normal_skill_rate;
	public int super_skill_rate;
	public int charge_rate;
	public int transorm_rate;

	public float action_delay;
}
