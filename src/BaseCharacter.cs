/*
 * Holds the state every fighter shares: links to its opponent, animator, effects, audio, movement
 * controller and HUD hub, plus HP, ki and a power level that indexes an array of per-level
 * character data. The HP and KI setters push each change straight to the hub, and KI also toggles
 * the super effect. Most behaviour methods are empty virtual hooks for subclasses. PowerInfos,
 * maxHP, superKiThreshold and hub are never assigned here, so they must be set before any accessor
 * or setter that reads them is used.
 */
using UnityEngine;

public class BaseCharacter : MonoBehaviour
{
    [HideInInspector]
    public BaseCharacter _oppenent;
    public LayerMask opMask;

    [HideInInspector]
    public SpineAnimator animator;
    [HideInInspector]
    public FighterEffectSpam effectSpam;
    [HideInInspector]
    public GhostEffect ghostEffect;

    [HideInInspector]
    public AudioHandle audioHandle;
    [HideInInspector]
    public FighterMoveController2D moveHandler;
    protected CharacterInfo[] PowerInfos;
    protected int PowerLevel;

    protected Transform CachedTransform;
    protected Transform SpawnTransform;
    [HideInInspector]
    public Transform _trans;

    [HideInInspector]
    public bool isFacingRight;

    [HideInInspector]
    public bool canBeDashAtk;

    [HideInInspector]
    public bool canCounterAtk;

    protected bool _isDead;
    public BasicState currentState;

    protected bool inTraining;
    protected bool isStarted;
    /// <summary>
    /// Reads the entry one below the current level, so callers need PowerLevel of at least 1.
    /// </summary>
    public CharacterInfo previousPowerData
    {
        get
        {
            return PowerInfos[PowerLevel - 1];
        }
    }

    /// <summary>
    /// True only when PowerLevel is the last index; with three entries, that is level 2.
    /// </summary>
    public bool isMaxPowerLevel
    {
        get
        {
            return PowerLevel == PowerInfos.Length - 1;
        }
    }

    /// <summary>
    /// Any level above the base level 0 shows the aura.
    /// </summary>
    public bool showPowerAura
    {
        get
        {
            return PowerLevel > 0;
        }
    }

    [HideInInspector]
    public bool canBeAtkCombo = true;

    public bool isDead
    {
        get
        {
            return _isDead;
        }
    }

    public StateID stateID
    {
        get
        {
            return currentState.ID;
        }
    }

    public bool isTraining
    {
        get
        {
            return inTraining;
        }

    }

    [HideInInspector]
    public Hub hub;

    protected int maxHP;
    int _hp = 0;
    /// <summary>
    /// In training mode, any value at or below a fifth of maxHP (integer division) refills to
    /// maxHP, so the fighter cannot reach zero there. With maxHP 100, setting 20 gives 100 and 21
    /// stays 21. Otherwise zero or below calls OnDead, and a positive value is sent to the hub as a
    /// fraction.
    /// </summary>
    public int HP
    {
        get
        {
            return _hp;
        }
        set
        {
            _hp = value;

            if (GameManager.I.gameMode == GameMode.TRANING)
            {
                if (_hp <= maxHP / 5)
                    _hp = maxHP;
            }
            if (_hp <= 0)
            {
                OnDead();
            }
            else
            {
                // The float cast keeps the ratio from truncating to 0 under integer division.
                hub.SetHp(((float)_hp) / maxHP);
            }
        }
    }

    protected HitDataIndexName currentHitIndex;
    public int S3UltimateHitCounter;

    public void SetHitDataIndex(HitDataIndexName index)
    {
        currentHitIndex = index;
    }

    /// <summary>
    /// hp is a fraction of maxHP: 0.5 with maxHP 200 sets HP to 100 before the dead flag is
    /// cleared.
    /// </summary>
    public virtual void Reborn(float hp)
    {
        HP = (int)(hp * maxHP);
        _isDead = false;
    }

    protected float superKiThreshold;
    float _ki = 0f;
    /// <summary>
    /// Every assignment, even of an unchanged value, refreshes the hub. The super effect shows only
    /// while ki is at or above superKiThreshold.
    /// </summary>
    public float KI
    {
        get
        {
            return _ki;
        }
        set
        {
            _ki = value;
            hub.SetKi(_ki);
            effectSpam.ShowSuperFX(_ki >= superKiThreshold);
        }
    }

    public CharacterInfo currentPowerData
    {
        get
        {
            return PowerInfos[PowerLevel];
        }
    }

    protected int attackIndex = 0;

    public virtual void InitFighter(CharacterInfo[] _lvPowerInfo)
    {
    }

    /// <summary>
    /// Sets the hub to 0 directly, because the HP setter skips its hub update for values at or
    /// below zero.
    /// </summary>
    public virtual void OnDead()
    {
        _isDead = true;
        hub.SetHp(0);
    }
    
    public virtual void PlayAnimation(AnimationIndex.eAnimationIndex animName)
    {
        animator.Play(animName);
    }
    public virtual void PlaySound(SoundIndex sound)
    {
        audioHandle.PlaySound(sound);
    }

    public virtual void OnGetHit(HitData hit, Vector3 position)
    {

    }

    public virtual void hitOpponent(Vector3 position)
    {

    }

    public virtual void StartFight()
    {

    }

    public virtual void OnWin()
    {

    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    /// <summary>
    /// Linear search of the current level's hit list for the first entry with a matching index.
    /// Returns null when none matches, so callers must check.
    /// </summary>
    public HitData GetHitData(HitDataIndexName index)
    {
        int count = currentPowerData.hitDataList.Length;
        for (int i = 0; i < count; i++)
        {
            if (currentPowerData.hitDataList[i].index == index)
            {
                return currentPowerData.hitDataList[i];
            }
        }

        return null;
    }


    public virtual void AlertAI(StateID stateID)
    {

    }

    public virtual void AlertUltimateMove()
    {

    }
}
