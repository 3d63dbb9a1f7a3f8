/// <summary>
/// Orders four difficulty levels, from EASY as 0 through HELL as 3.
/// </summary>
public enum GameDifficult
{
    EASY,
    MEDIUM,
    HARD,
    HELL,
}
