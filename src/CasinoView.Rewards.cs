public partial class CasinoView
{
    private void GetRewardsData()
    {
        throw new System.NotImplementedException();
    }
}
