/// <summary>
/// Lists six game modes, numbered implicitly from ARCADE as 0 to TOWER as 5.
/// </summary>
public enum GameMode
{
    ARCADE,
    VERSUS,
    SURVIVAL,
    TRANING,
    TOURNAMENT,
    TOWER
}
