/*
 * Shows the minigame controller's round count on a HUD label, with an optional prefix set through
 * SetPreText, and refits the label's quad after each update.
 */
using System;
using UnityEngine;

public class VD_HudRoundsCounter : VD_HudText
{
	private	VD_MiniGameController mGameLogic;
	private string mPreText;
	
	public override void Initialize() 
	{
		base.Initialize();
		mGameLogic = FindObjectOfType(typeof(VD_MiniGameController)) as VD_MiniGameController;
		mPreText = String.Empty;
	}
	
	public override void UpdateText() 
	{
		if(!doNotLoadText)
		{
			int number = mGameLogic.GetRoundCount();
			// A count of zero or less clears the whole label, so the prefix is hidden as well.
			if(number > 0)
			{
				SetText( mPreText + number.ToString() );
			}else{
				SetText( String.Empty );
			}
			
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}
	
	public void SetPreText(string aText)
	{
		mPreText = aText;
	}
}
