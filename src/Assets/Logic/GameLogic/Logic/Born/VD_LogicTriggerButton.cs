/*
 * Swaps the button's mesh between mfilterActivated and mfilterDisactivated as the trigger turns on
 * and off, and plays the "Pisar boton" sound when it is pressed.
 */
using UnityEngine;

public class VD_LogicTriggerButton : VD_LogicTrigger 
{
	public Mesh mfilterActivated;
	public Mesh mfilterDisactivated;
	public MeshFilter thisMFilter;
	
	public override void OnActivated ()
	{
		thisMFilter.mesh = mfilterActivated;
		if(gameWorldManager.PlayFx("Pisar boton", GetFxGameObject()))
		{
			
		}
		base.OnActivated ();
	}
	
	public override void OnDisactivated ()
	{
		thisMFilter.mesh = mfilterDisactivated;
		base.OnDisactivated ();
	}
	
	/// <summary>
	/// Fires one Connect rumble if the Born's physics object is among the objects inside. The break
	/// stops repeats.
	/// </summary>
	private void DoRambleIfBorn()
	{
		for(int i=0;i < GetObjectsInsideTrigger().Count;i++)
		{
			if(GetObjectsInsideTrigger()[i] == gameWorldManager.GetBorn().GetBornPhysics())
			{
				gameWorldManager.ActivateRamble(RambleType.Connect,true,true);
				break;
			}
		}
	}
}
