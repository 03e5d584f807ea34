/*
 * When base press handling reports a press released with the finger lifted, asks the minigame
 * logic found at Initialize to start the next round.
 */
using UnityEngine;

public class VD_HudButtonNextRound : VD_HudButton
{
	private	VD_MiniGameCustodissLogic mGameLogic;
	
	public override void Initialize() 
	{
		base.Initialize();
		
		mGameLogic = FindObjectOfType(typeof(VD_MiniGameCustodissLogic)) as VD_MiniGameCustodissLogic;
	}
	
	public override void ApplyHudElementEffects() 
	{
		base.ApplyHudElementEffects();
		
		if(isElementPressUpAndFingerReleased())
		{
			mGameLogic.StartNewRound();
		}
	}
}
