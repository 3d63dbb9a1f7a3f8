public class RewardView : View
{
}
