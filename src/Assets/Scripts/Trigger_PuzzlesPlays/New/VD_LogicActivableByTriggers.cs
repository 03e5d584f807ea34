/*
 * Switches a logic element between Activated and Disactivated depending on whether every listed
 * trigger reports activation. CheckOpeners runs at the end of UpdateState and stores the result in
 * open, so a later UpdateState call returns the new state. ChangeState runs the matching hook
 * before handing the state to the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_LogicActivableByTriggers : VD_Logic {

    /*#### ACCESOR ####*/

    public List<VD_LogicTrigger> triggers;
	
    protected bool open;
	
	/*#### GENERAL METHODS ####*/
    
    public VD_LogicActivableByTriggers ()
    {
	}
    
    public override void Reset ()
    {		
		open = false;
		initialState = LogicState.Disactivated;
		base.Reset ();		
    }
    
    /// <summary>
	/// Verifies if all the triggers are activated
	/// </summary>
	protected void CheckOpeners ()
	{  
        // Starting true makes an empty trigger list count as open, and the loop stops at the first
        // trigger that is not activated.
        open= true;
        for(int i=0;i< triggers.Count&&open;i++)
        {
            if (triggers !=null)
            open= triggers[i].IsActivated();
        }
    }
    
    /// <summary>
	/// Verifies the state conditions checking the triggers
	/// </summary>
	/// <returns>
	/// A <see cref="LogicState"/>
	/// </returns>
	protected override LogicState UpdateState()
    {        
		switch (currentState) 
		        {    
    			case LogicState.Activated:                        
		            // open holds the result of the previous CheckOpeners run, so returning here
		            // skips this call's hook and recheck.
		            if (!open)
                        return LogicState.Disactivated;
                    OnUpdateActivated();
                    CheckOpeners();                    
		        break;
    			case LogicState.Disactivated:                        
		            if (open)
                        return LogicState.Activated;
                    OnUpdateDisactivated();
                    CheckOpeners();
		        break;
    		default:
		        break;            
		        }
    		return currentState;
	}

	public virtual void OnActivated()
	{
	}
	public virtual void OnDisactivated()
	{
	}
	public virtual void OnUpdateActivated()
	{
	}
	public virtual void OnUpdateDisactivated()
	{
	}

	protected override void ChangeState(LogicState newState)
    {
        switch (newState)
        {
        case LogicState.Activated:
            OnActivated ();
            break;
        case LogicState.Disactivated:
            OnDisactivated ();
            break;
        default:
            Debug.Log ("ERROR " + name + " State not recognized! "+newState);
            break;
        }
        // The subclass hook runs before the base class applies the new state.
        base.ChangeState (newState);
    }
}
