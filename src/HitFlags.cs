/// <summary>
/// Holds the isHitOP and isHitBlock flags, both false on construction.
/// </summary>
public class HitFlags {
    public bool isHitOP;
    public bool isHitBlock;
}
