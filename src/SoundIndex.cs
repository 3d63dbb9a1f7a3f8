/// <summary>
/// Numbers sound effects implicitly from None as 0 to SE436 as 27; the blank lines only group
/// entries, and inserting one shifts every later value.
/// </summary>
public enum SoundIndex
{
    None,
    TELEPORT,
    KI_CHARGE_START,
    KI_CHARGE_LOOP,
    JUMP,
    ATK_1,
    ATK_2,
    ATK_3,

    HIT_1,
    HIT_2,
    HIT_3,
    HIT_4,
    HIT_5,

    NORMAL_SKILL,
    FINAL_SKILL_CHARGE,
    FINAL_SKILL_LAUNCH,

    TRANSFORM,
    COUNTER,

    GROUND_SMASH,
    ATK_0,
    ATK_7,
    ATK_13,
    AudioAttack1,
    AudioSkill,
    DASH,
    SE103,
    SE381,
    SE436,
}
