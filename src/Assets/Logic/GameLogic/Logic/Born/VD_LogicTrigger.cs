using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(VD_PhysicsTrigger))]
public class VD_LogicTrigger : VD_Logic 
{
	//Variables
	protected List<VD_Physics> objectsThatActivatedTrigger = null;

	//Implement VD_Logic class Functions
	public override void Initialize ()
	{
		base.Initialize ();
		// The list is null until this runs; Reset and the physics callbacks use it without a null
		// check.
		objectsThatActivatedTrigger = new List<VD_Physics>();
	}

	//Functions
	public virtual bool IsActivated()
	{
		if(objectsThatActivatedTrigger != null)
			return objectsThatActivatedTrigger.Count > 0;
		
		return false;
	}

	public override void Pause ()
	{
	}
	
	public override void Unpause ()
	{
	}
	
	public override void Reset ()
	{
		base.Reset ();
		objectsThatActivatedTrigger.Clear();
	}
	
	public virtual void OnActivated()
	{
	}
	public virtual void OnDisactivated()
	{
	}
	//This method is called only while the current state is Activated. 
	//It allows the trigger to not be call the functions update when it is not needed.
	public virtual void OnUpdateActivated()
	{
	}
	public virtual void OnUpdateDisactivated()
	{
	}
	
	//******************************
	//			UPDATE STATE
	//******************************
	protected override LogicState UpdateState()
	{
		switch(currentState)
		{
		// On the frame the state flips, the per-state update hook is not called.
		case(LogicState.Activated):
			
			if(!IsActivated())
			{
				return LogicState.Disactivated;
			}
			OnUpdateActivated();
			
			break;
			
		case(LogicState.Disactivated):
			if(IsActivated())
			{
				return LogicState.Activated;
			}
			OnUpdateDisactivated();
			break;
		default:
			break;
		}
		
		return currentState;
	}
	
	//******************************
	//		   CHANGE STATE
	//******************************
	protected override void ChangeState(LogicState newState)
	{
		switch(newState)
		{
		// The enter hooks run before base.ChangeState is called.
		case(LogicState.Activated):
			OnActivated();
			break;
			
		case(LogicState.Disactivated):
			OnDisactivated();			
			break;
			
		default:
			break;
		}
		
		base.ChangeState(newState);
	}
	
	//Trigger!
	
	//This function can be implemented in the derived class to check which objects activate the trigger.
	protected virtual bool CanActivateTrigger(VD_Physics p)
	{
		return p.canActivateTriggers;
	}
	
	protected virtual void PhysicsTriggerExit(VD_Physics col)
	{	
		// Removing an object that was never added leaves the list unchanged.
		objectsThatActivatedTrigger.Remove(col);
	}
	
	protected virtual void PhysicsTriggerStay(VD_Physics col)
	{
		// Stay adds objects that became eligible after entering. The Contains check keeps each
		// object at most once, so a single exit removes it.
		if(!objectsThatActivatedTrigger.Contains(col) && CanActivateTrigger(col))
		{
			objectsThatActivatedTrigger.Add(col);
		}
	}

	protected virtual void PhysicsTriggerEnter(VD_Physics col)
	{		
		if(!objectsThatActivatedTrigger.Contains(col) && CanActivateTrigger(col))
		{
			objectsThatActivatedTrigger.Add(col);
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers see and can change its contents.
	/// </summary>
	public List<VD_Physics> GetObjectsInsideTrigger()
	{
		return objectsThatActivatedTrigger;
	}
	
}
