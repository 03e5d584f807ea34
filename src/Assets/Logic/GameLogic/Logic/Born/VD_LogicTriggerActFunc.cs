/*
 * Sends funcToActivate or funcToDisactivate to reciever through SendMessage when the trigger turns
 * on or off. While canEat is set by EatAll, and until UnEatAll clears it, every collider staying
 * inside receives KillIt with Dying.Sucked. This happens whether or not CanActivateTrigger accepts
 * that collider.
 */
using UnityEngine; 

public class VD_LogicTriggerActFunc : VD_LogicTrigger {
	//Activables
	public VD_LogicSkeltogoth reciever;
	public string funcToActivate;
	public string funcToDisactivate;
	public bool canEat;

	public override void OnActivated ()
	{
		// A missing method on the receiver is ignored because of DontRequireReceiver.
		reciever.SendMessage(funcToActivate,SendMessageOptions.DontRequireReceiver);
	}
	public override void OnDisactivated ()
	{
		reciever.SendMessage(funcToDisactivate,SendMessageOptions.DontRequireReceiver);
	}
	
	//Overwrite trigger function.
	protected override void PhysicsTriggerStay (VD_Physics col)
	{	
		
		if(canEat)
		{
			Debug.Log("KILLING ANYTHING INSIDE");
			// Goes up the collider's hierarchy, so any parent with KillIt gets the message.
			col.SendMessageUpwards("KillIt",Dying.Sucked,SendMessageOptions.DontRequireReceiver);
		}
		
		base.PhysicsTriggerStay (col);
	}
	
	public virtual void EatAll()
	{
		canEat = true;
	}
	public virtual void UnEatAll()
	{
		canEat=false;
	}
	
}
