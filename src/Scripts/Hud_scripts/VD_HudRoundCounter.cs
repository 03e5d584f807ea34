/*
 * Shows the minigame logic's round timer as whole seconds on a HUD label, then refits the label's
 * quad to the new text.
 */
using System;
using UnityEngine;

public class VD_HudRoundCounter : VD_HudText
{
	private	VD_MiniGameCustodissLogic mGameLogic;
	
	public override void Initialize() 
	{
		base.Initialize();
		mGameLogic = FindObjectOfType(typeof(VD_MiniGameCustodissLogic)) as VD_MiniGameCustodissLogic;
	}
	
	public override void UpdateText() 
	{
		if(!doNotLoadText)
		{
			int segundos = (int)(mGameLogic.GetRoundTimer());
			// The cast truncates the timer, so only 0 to 30 seconds are shown: 30.9 shows "30",
			// while 31.2 becomes 31 and clears the label.
			if( segundos <= 30 && segundos >= 0)
			{
				SetText( segundos.ToString() );
			}else{
				SetText( String.Empty );
			}
			
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}
}
