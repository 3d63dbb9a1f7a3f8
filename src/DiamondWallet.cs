/// <summary>
/// Plain holder for one diamond count, which is zero on construction.
/// </summary>
public class DiamondWallet {
    public int diamond;
}
