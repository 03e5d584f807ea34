/*
 * Button that toggles god mode: Initialize always switches god mode off and shows that state on
 * the button, and each press-and-release flips the mode and updates the touched look.
 */
using UnityEngine;

public class VD_HudGodMode : VD_HudButton
{	
	public GameState nextGameState;
	
	protected VD_GameWorldManager gameWorldManager;
		
	// Use this for initialization
	public override void Initialize ()
	{		
		gameWorldManager = VD_GameWorldManager.Instance;
		gameWorldManager.SetGodMode(false);
		
		base.Initialize();
		
		SetTouched(gameWorldManager.IsGodModeActivated());
	}
	
	public override void ApplyHudElementEffects()
	{
		if(isElementPressUpAndFingerReleased())
		{
			gameWorldManager.SetGodMode(!gameWorldManager.IsGodModeActivated());
			
			SetTouched(gameWorldManager.IsGodModeActivated());
		}
	}
}
