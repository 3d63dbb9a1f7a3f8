/*
 * Argument objects passed to BasicState.ReloadState. The base carries nothing, and each subclass
 * adds flags describing attack, super-skill or grab outcomes.
 */
using UnityEngine;

public class ReloadStateParam
{
	public ReloadStateParam()
	{
	}
}
public class AtkReloadParam : ReloadStateParam
{	
    public bool isHitOP;
    public bool isHitBlock;
    public AtkReloadParam(bool isHitOP_,bool isHitBlock_)
	{
        isHitOP = isHitOP_;
        isHitBlock = isHitBlock_;
    }
}

public class SuperSkillReloadParam : ReloadStateParam
{
    public bool isEndSkill;
    public bool isHitSuperSkill;

    public bool isLosehitFight;

    /// <summary>
    /// All three flags default to false, so a parameterless construction sets none.
    /// </summary>
    public SuperSkillReloadParam(bool isEndSkill_ = false, bool isHitSuperSkill_ = false,bool isLosehitFight_ = false)
    {
        isEndSkill = isEndSkill_;
        isHitSuperSkill = isHitSuperSkill_;
        isLosehitFight = isLosehitFight_;
    }
}

public class GrabReloadParam : ReloadStateParam
{
    public bool isGrab;
    public bool isGrabAtk;
    /// <summary>
    /// Both flags start false and can only be changed through the public fields.
    /// </summary>
    public GrabReloadParam()
    {
        
    }
}
