/// <summary>
/// Numbers music tracks from MAIN as 0 to BATTLE as 4, with None as -1.
/// </summary>
public enum MusicIndex
{
    None = -1,
    MAIN = 0,
    ARCADE,
    VERUS,
    PREPARE,
    BATTLE,
}
