/// <summary>
/// Numbers menu sounds from BACK as 0 to YOU_LOSE as 7, with None as -1.
/// </summary>
public enum MenuSoundIndex
{
    None = -1,
    BACK = 0,
    FIGHT,
    READY,
    KO,
    CLICK,
    CHOOSE,
    YOU_WIN,
    YOU_LOSE
}
