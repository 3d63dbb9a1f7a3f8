/*
 * Base for a state identified by a StateID that subclasses set in their constructors. Every
 * lifecycle hook is an empty virtual, and CanEnterState allows entry unless overridden.
 */
using UnityEngine;

public abstract class BasicState
{
	protected StateID _stateID;

	protected BasicState()
	{

	}

	public StateID ID
	{
		get
		{
			return _stateID;
		}
	}


	public virtual void LoadData()
	{
	}

	public virtual void CheckNextState()
	{
	}

	public virtual void ReloadState(ReloadStateParam reloadData=null)
	{	
	}

	public virtual void ExcuseState()
	{
        
	}

	public virtual void EnterState()
	{	
	}

	public virtual void ExitState()
	{
	}

	public virtual bool CanEnterState()
	{
		return true;
	}


}

public class NullState : BasicState
{
    public NullState()
    {
        _stateID = StateID.NullStateID;
    }
}
