/// <summary>
/// Holds the isGrab and isGrabAtk flags, both false on construction.
/// </summary>
public class GrabFlags {
    public bool isGrab;
    public bool isGrabAtk;
}
