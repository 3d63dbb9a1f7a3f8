public abstract class ActionState : BasicState
{
}
