/// <summary>
/// Declares one lookup that returns a string for an id and a BNLocale.
/// </summary>
public interface IBNLocalizationSource
{
    string GetString(string id, BNLocale locale);
}
