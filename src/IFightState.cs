public abstract class IFightState : BasicState
{
}
