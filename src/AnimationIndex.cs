/// <summary>
/// Maps each eAnimationIndex value to an animation name string by using the enum's integer value as
/// a position in sAnimationName. The private constants supply those strings, and FindAnimationName
/// is the single lookup that joins the enum to the array. The lookup only works because the array
/// lists names in the same order as the enum declares its members.
/// </summary>
public class AnimationIndex
{
    /// <summary>
    /// Several constants share one string, so distinct enum values can resolve to the same
    /// animation name: WIN, INTRO, PREPARE and SHOW_UP all give "Tranform_2_2", HIT_HARD matches
    /// HIT_NORMAL_1, FALL matches DEAD, and TELEPORT_ATK_FORWARD matches TELEPORT_ATK_UP.
    /// </summary>
    private const string WIN = "Tranform_2_2";
    private const string INTRO = "Tranform_2_2";
    private const string IDLE = "idle_3_1";
    private const string PREPARE = "Tranform_2_2";
    private const string SHOW_UP = "Tranform_2_2";
    private const string BLOCK = "Block";
    private const string COUNTER = "Push";
    private const string COUNTER_PREPARE = "Counter_prepare";
    private const string CHARGE = "buff_power_2_1_2";
    private const string TRANSFORM = "Tranform_1_1";
    private const string MOVE_UP = "Move_Up";
    private const string MOVE_DOWN = "Move_Down";
    private const string MOVE_FORWARD = "Move_Forward";
    private const string MOVE_BACK = "Move_Back";
    private const string JUMP_UP = "Jump_Up_1_1";
    private const string JUMP_DOWN = "Jump_Down_1_1";
    private const string ATK_COMBO_0 = "Atk_Combo_0";
    private const string ATK_COMBO_1 = "Atk_Combo_7";
    private const string ATK_COMBO_2 = "Atk_Combo_2";
    private const string ATK_COMBO_3 = "Atk_Combo_3";
    private const string SUPER_ATK = "Atk_Strong_1";
    private const string SUPER_ATK_DASH = "Atk_Strong_Dash";
    private const string NORMAL_SKILL_0 = "Normal_Skill_0";
    private const string NORMAL_SKILL_1 = "Normal_Skill_1";
    private const string ULTIMATE_SKILL = "Skill_Ultimate_1";
    private const string HIT_NORMAL_0 = "Hit_Normal_0";
    private const string HIT_NORMAL_1 = "Hit_Normal_1";
    private const string HIT_HARD = "Hit_Normal_1";
    private const string DEAD = "Hit_die";
    private const string FALL = "Hit_die";
    private const string TELEPORT = "Teleport";
    private const string TELEPORT_ATK_UP = "Atk_Combo_1";
    private const string TELEPORT_ATK_DOWN = "Atk_Combo_4";
    private const string TELEPORT_ATK_FORWARD = "Atk_Combo_1";
    private const string TELEPORT_ATK_BACK = "Atk_Combo_5";

    /// <summary>
    /// Members get implicit values from 0 upward in declaration order, and those values are used
    /// directly as array positions. Inserting or reordering a member therefore shifts every later
    /// lookup unless sAnimationName changes in step.
    /// </summary>
    public enum eAnimationIndex
    {
        WIN,
        INTRO,
        IDLE,
        PREPARE,
        SHOW_UP,
        BLOCK,
        COUNTER,
        COUNTER_PREPARE,
        CHARGE,
        TRANSFORM,
        MOVE_UP,
        MOVE_DOWN,
        MOVE_FORWARD,
        MOVE_BACK,
        JUMP_UP,
        JUMP_DOWN,
        ATK_COMBO_0,
        ATK_COMBO_1,
        ATK_COMBO_2,
        ATK_COMBO_3,
        SUPER_ATK,
        SUPER_ATK_DASH,
        NORMAL_SKILL_0,
        NORMAL_SKILL_1,
        ULTIMATE_SKILL,
        HIT_NORMAL_0,
        HIT_NORMAL_1,
        HIT_HARD,
        DEAD,
        FALL,
        TELEPORT,
        TELEPORT_ATK_UP,
        TELEPORT_ATK_DOWN,
        TELEPORT_ATK_FORWARD,
        TELEPORT_ATK_BACK,
        ATK_DOUBLE,
        CHARGE_2,
        CHARGE_ULTIMATE_MOVE_1,
        CHARGE_ULTIMATE_MOVE_2,
        COMBO_ATK_0,
        HIT_DAZE_0,
        HIT_FLY_REVERSE_1,
        HIT_FORWARD_0,
        HIT_GROUND_0,
        HIT_PUNCH_HEAVY,
        MOVE_FRONT,
        ULTIMATE_MOVE_0_CHARGE
    }

    /// <summary>
    /// This array holds 35 entries matching the enum members from WIN (0) through TELEPORT_ATK_BACK
    /// (34). The enum members declared after TELEPORT_ATK_BACK, from ATK_DOUBLE on, have no entry
    /// here.
    /// </summary>
    public static string[] sAnimationName = new[]
    {
        WIN,
        INTRO,
        IDLE,
        PREPARE,
        SHOW_UP,
        BLOCK,
        COUNTER,
        COUNTER_PREPARE,
        CHARGE,
        TRANSFORM,
        MOVE_UP,
        MOVE_DOWN,
        MOVE_FORWARD,
        MOVE_BACK,
        JUMP_UP,
        JUMP_DOWN,
        ATK_COMBO_0,
        ATK_COMBO_1,
        ATK_COMBO_2,
        ATK_COMBO_3,
        SUPER_ATK,
        SUPER_ATK_DASH,
        NORMAL_SKILL_0,
        NORMAL_SKILL_1,
        ULTIMATE_SKILL,
        HIT_NORMAL_0,
        HIT_NORMAL_1,
        HIT_HARD,
        DEAD,
        FALL,
        TELEPORT,
        TELEPORT_ATK_UP,
        TELEPORT_ATK_DOWN,
        TELEPORT_ATK_FORWARD,
        TELEPORT_ATK_BACK,
     };

    public static string FindAnimationName(eAnimationIndex index)
    {
        // The enum is cast to int and used as the index with no bounds check. For example, IDLE is
        // value 2, and sAnimationName[2] is "idle_3_1". Values outside 0–34, such as ATK_DOUBLE
        // (35) or a negative cast, throw IndexOutOfRangeException.
        return sAnimationName[(int)index];
    }
}
