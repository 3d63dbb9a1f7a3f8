/// <summary>
/// Plain holder for one zeni count, which is zero on construction.
/// </summary>
public class ZeniWallet {
    public int zeni;
}
