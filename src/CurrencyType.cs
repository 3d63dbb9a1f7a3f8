/// <summary>
/// Currency kinds with explicit values 0 to 5, so a stored number keeps its meaning if the entries
/// are reordered.
/// </summary>
public enum CurrencyType {
    ZENIE = 0,
    DIAMOND = 1,
    ADS = 2,
    DIRECT_ADS = 3,
    COMMING_SOON = 4,
    NOEL_GIFT = 5
}
