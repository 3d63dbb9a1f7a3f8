/// <summary>
/// Numbers tasks implicitly from None as 0 to WantToNormalMove as 7.
/// </summary>
public enum TaskIndex
{
    None,
    WantToAtk,
    WantToStrongAtk,
    WantToCounter,
    WantToUltimateMove,
    WantToTransform,
    WantToChargeEnergy,
    WantToNormalMove
}
