/// <summary>
/// Declares hit directions, with None last as 2, and thirteen state ids running from NullStateID as
/// 0 to HitHardStateID as 12.
/// </summary>
public enum HitDirection
{
    Horizontal,
    Vertical,
    None
}
public enum StateID
{
    NullStateID,
    IdleStateID,
    MoveStateID,
    BlockStateID,
    ChargeEnergyStateID,
    DashStateID,
    AtkComboStateID,
    SuperMoveStateID,
    NormalMoveStateID,
    CounterStateID,
    UltimateMoveStateID,
    HitNormalStateID,
    HitHardStateID
}
