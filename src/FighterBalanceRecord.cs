/*
 * Serializable balance row for one fighter: an id, a difficulty, three float ranges, integer rates
 * for defend, counter, block, melee, combo, dash, skill, charge and transform choices, and a float
 * action delay.
 */
using System;

[System.Serializable]
public class FighterBalanceRecord {
    public int id;
    /// <summary>
    /// Difficulty is a plain int here, not the GameDifficult type that BattleSession uses.
    /// </summary>
    public int diffcult;
    public float melee_range;
    public float defend_move_range;
    public float strong_atk_range;
    /// <summary>
    /// The rate fields are independent ints; nothing in this type enforces a range or a fixed total
    /// across them.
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
