/*
 * Drives an AnimatedUV's alpha from this trigger. The first entry switches it to giving alpha, and
 * that stays once-only until Reset. Every exit switches it to removing alpha. At start the
 * renderer gets accelerometerMat or normalMat depending on the HUD mode.
 */
using UnityEngine;

public class VD_LogicGiveEliminateAlphaTrigger : VD_LogicBornTrigger
{
	public AnimatedUV aUV;
	private bool oneTimeTrigger = false;
	public Material accelerometerMat;
	public Material normalMat;
	
	protected override void PhysicsTriggerExit (VD_Physics col)
	{
		// The fade time is the part of fadeTime not yet reached. For example, fadeTime 2 and
		// timeToReach 0.5 give 1.5, while a full timeToReach gives the whole fadeTime.
		if(aUV.timeToReach == AnimatedUV.fadeTime) 	aUV.timeToFade = AnimatedUV.fadeTime;
		else 						aUV.timeToFade = AnimatedUV.fadeTime - aUV.timeToReach;
		aUV.GIVEALPHA = false;
		aUV.ELIMINATEALPHA = true;
		aUV.SETCOLOR = false;
		base.PhysicsTriggerExit (col);
	}
	
	protected override void PhysicsTriggerEnter (VD_Physics col)
	{
		// Only the alpha setup is once-only; base.PhysicsTriggerEnter still records the collider
		// on every entry.
		if(!oneTimeTrigger)
		{
			aUV.GIVEALPHA = true;
			aUV.ELIMINATEALPHA = false;
			aUV.SETCOLOR = false;
			aUV.timeToFade = AnimatedUV.fadeTime - aUV.timeToReach;
			oneTimeTrigger = true;
		}
	
		base.PhysicsTriggerEnter (col);
	}
	
	public override void Initialize ()
	{
		VD_HudManager hudManager = VD_HudManager.Instance;
		if(hudManager.GetHudMode() == HudMode.Accelerometer)
			GetComponent<Renderer>().material = accelerometerMat;
		else
			GetComponent<Renderer>().material = normalMat;
		
		base.Initialize ();
	}
	
	public override void Reset ()
	{	
		oneTimeTrigger = false;
		base.Reset ();
	}
}
