/// <summary>
/// Names hit data slots numbered implicitly from NONE as 0 to ULTIMATE_MOVE_1_END as 17, so
/// inserting a member shifts every later value.
/// </summary>
public enum HitDataIndexName
{
    NONE,
    ATK_COMBO_1,
    ATK_COMBO_2,
    ATK_COMBO_3,
    ATK_COMBO_4,
    NORMAL_MOVE,
    ULTIMATE_MOVE_0,
    SUPER_ATK_1,
    SUPER_ATK_2,
    SUPER_ATK_PUSH,
    DASH_ATK,
    COUNTER,
    COUNTER_ATK,
    ULTIMATE_MOVE_1,
    ULTIMATE_MOVE_LOSE,
    GROUND_SMASH_3,
    ULTIMATE_MOVE_0_END_FORCE,
    ULTIMATE_MOVE_1_END
}
