/// <summary>
/// Gives TOP the value 1 and BOTTOM the value 2, so zero names no position.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
