public class PrepareFightView : View
{
}
