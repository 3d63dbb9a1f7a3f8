/// <summary>
/// Ranks three hit types: Normal as 0, Hard as 1 and Broken as 2.
/// </summary>
public enum HitType
{
    Normal,
    Hard,
    Broken
}
