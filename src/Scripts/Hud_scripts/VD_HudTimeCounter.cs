/*
 * Shows the round's elapsed time truncated to whole seconds (12.9 becomes "12"), then resizes the
 * HUD quad; it skips this when doNotLoadText is set.
 */
using UnityEngine;

public class VD_HudTimeCounter : VD_HudText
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
			SetText( ((int) mGameLogic.GetTimerCount()).ToString() );
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}
}
