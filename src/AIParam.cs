/*
 * Holds the tunable numbers for an NPC's choices: whole-number percentage rates grouped for
 * defence and counters, melee, skills and KI, plus three distance thresholds and a delay between
 * actions. Being Serializable, Unity can show and save it as a field inside another component.
 */
using UnityEngine;
using Newtonsoft.Json;

[System.Serializable]
public class AIParam
{
    [Header("Defend / Counter Rate")]
    [Range(0, 100)] public int defendRate;
    [Range(0, 100)] public int dashCounterRate;
    [Range(0, 100)] public int counterAtkRate;
    [Range(0, 100)] public int counterStrongAtkRate;
    [Range(0, 100)] public int counterCounterRate;
    [Range(0, 100)] public int counterBlockRate;
    [Range(0, 100)] public int blockCounterRate;

    [Header("Melee Attack Rate")]
    [Range(0, 100)] public int meleeRate;
    [Range(0, 100)] public int atkComboRate;
    [Range(0, 100)] public int atkStrongRate;    
    [Range(0, 100)] public int counterRate;
    [Range(0, 100)] public int stopAtkRate;

    /// <summary>
    /// Header sits here beside Range, so the "Skill Rate" heading still appears above
    /// normalSkillRate.
    /// </summary>
    [Range(0, 100), Header("Skill Rate")] public int normalSkillRate;
    [Range(0, 100)] public int superSkillRate;

    [Header("KI Rate")]
    [Range(0, 100)] public int chargeRate;
    [Range(0, 100)] public int transormRate;

    [Header("Range Data")]
    public float meleeRange = 70;
    public float defendMoveRange = 100;
    public float strongAtkRange = 100;

    [Header("Delay Time Action")]
    public float actionDelay = 0.1f;
}
