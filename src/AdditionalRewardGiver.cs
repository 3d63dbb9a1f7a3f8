/// <summary>
/// Plain holder pairing a casino reward type with an amount and a chance value.
/// </summary>
internal class AdditionalRewardGiver {
    public CasinoRewardType type;
    public int amount;
    public int chance;
}
