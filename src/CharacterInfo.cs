/*
 * Holds one fighter's tuning as Unity-serialized data. It is a ScriptableObject asset whose public
 * fields are edited in the inspector and saved with the asset. The fields cover stats, per-move
 * settings, hit reactions and sounds. The [Serializable] classes below have no behavior; they
 * group fields so that Unity stores each group inline inside the asset. Nothing here validates
 * values, so zero, negative or empty entries are kept exactly as entered.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// As a ScriptableObject, each instance is an asset, and every reference to it points to that same
/// object, so a runtime write to one of these fields is seen by every holder.
/// </summary>
public class CharacterInfo : ScriptableObject
{
    #region INIT
    public string fighterName;
    public string animatorController;
    public int maxHP;
    public int def;
    public float maxKI;
    public Vector2 moveSpd;
    public Color kiColor;
    public Color ghostColor;

    public NormalMoveData normalMoveData;
    public UltimateMoveData ultimateMoveData;
    public UltimateMoveS1Data ultimateMoveS1Data;
    public UltimateMoveS2Data ultimateMoveS2Data;
    public UltimateMoveS3Data ultimateMoveS3Data;
    public SuperMoveData superMoveData;
    public ChargeEnergyData chargeEnergyData;
    /// <summary>
    /// Serialized arrays left empty in the inspector come back as empty arrays, not null, once the
    /// asset is saved.
    /// </summary>
    public AtkStateData[] atkData;
    public CounterStateData counterStateData;
    public DashStateData dashStateData;

    public HitData[] hitDataList;

    public SoundData[] soundData;

    public string ultimateCustom;
    public string[] comboAttackList;


    #endregion
}

/// <summary>
/// [Serializable] is what lets Unity store this class's fields inside the owning asset; without it,
/// fields of this type disappear from the inspector and are not saved.
/// </summary>
[Serializable]
public class ChargeEnergyData
{
    public float recoverySpd;
    public float waitTime;
    public float tranformTime;
}

[Serializable]
public class CounterStateData
{
    public float spd;                 // tốc độ lúc bắn đạn (tốc độ hướng về tường)
    public float moveTime;            // thời gian hướng về tường
    public float friction;
    public float endTime;
    public float counterTime;         // thời gian chặn
    public Projectile[] projectile;   // đạn phát ra
    public ParticleEffect[] particleFx; // bắn hiệu ứng
}
[Serializable]
public class CommonParticleEffect
{
    public Transform prefab;
    public Vector3 offset;
}

[Serializable]
public class DashStateData
{
    public float waitTime;
    public float changeTime;
    public float endTime;
    public float kiCost;
}

[Serializable]
public class GuardStateData
{
    public SoundIndex hitSound;
    public Transform hitPrefab;
}

[Serializable]
public class HitData
{
    /// <summary>
    /// Each hit entry carries its own HitDataIndexName key in addition to its position in
    /// hitDataList.
    /// </summary>
    public HitDataIndexName index;
    public HitType hitType;
    public HitDirection hitDirection;
    public int dame;
    public Transform hitFx;
    public SoundIndex hitSound;
    public float pushForce;
    public float friction;
    public float stunTime;
    public float moveTime;
    public bool canCounter;
    public bool canBreakBlock;
}

[Serializable]
public class NormalMoveData
{
    public Projectile projectile;
    public ParticleEffect particleFx;
    public float endTime;
    public float kiCost;
}

[Serializable]
public class ParticleEffect
{
    public Transform prefab;
    public float timeCreate;
    public Vector3 offset;
    public bool isAutoDestroy;
}

/// <summary>
/// Projectile has the same fields as ParticleEffect but is a separate type, so a field declared as
/// one cannot hold the other.
/// </summary>
[Serializable]
public class Projectile
{
    public Transform prefab;
    public float timeCreate;
    public Vector3 offset;
    public bool isAutoDestroy;
}

[Serializable]
public class SoundData
{
    public SoundIndex soundIndex;
    public AudioClip clip;
    public bool isLoop;
    /// <summary>
    /// Range only limits the inspector slider to 0 to 1; values assigned from code are not clamped,
    /// and new entries start at 0.7.
    /// </summary>
    [Range(0f, 1f)]
    public float volume = 0.7f;
    [Range(.5f, 1.5f)]
    public float pitch = 1;
}

[Serializable]
public class UltimateMoveData
{
    public Projectile projectile;
    public ParticleEffect[] prepareFx;
    public ParticleEffect[] auraFx;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public float kiCost;
    public string animationName;
    public bool isShowAura;
}

[Serializable]
public class UltimateMoveS1Data // ultimate multi-beam
{
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public string animationName;
    public float kiCost;
    public bool isShowAura;
}

[Serializable]
public class UltimateMoveS2Data // ultimate damage over distance
{
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public string animationName;
    public float kiCost;
    public bool isShowAura;

    public int numProjectile;
    /// <summary>
    /// randomPos starts as true on newly created entries; UltimateMoveS3Data has no matching field.
    /// </summary>
    public bool randomPos = true;
    public ParticleEffect chargeAuraPrefab;
}

[Serializable]
public class UltimateMoveS3Data // ultimate custom to select projectile
{
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public string animationName;
    public float kiCost;
    public bool isShowAura;

    public int numProjectile;

    public ParticleEffect chargeAuraPrefab;
}

[Serializable]
public class SuperMoveData
{
    public SoundIndex pushSound;
    public SoundIndex atkSound;
    public float moveTime;
    public float endMoveTime;
    public float endAtkTime;
    public float spdMax;
    public float friction;
}

[Serializable]
public class AtkStateData
{
    public float spdMax;
    public SoundIndex atkSound;
    public float friction;
    public float moveTime;
    public float endTime;
    public float changeTime;
}
