public class PauseView : View
{
}
