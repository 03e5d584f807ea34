/*
 * A pause-menu button that resumes play on release by setting the menu manager back to the game
 * state it recorded before pausing.
 */
using UnityEngine;

public class VD_HudButtonPauseResumeGame : VD_HudButtonWithText
{	
	protected VD_MenuManager menuManager;
	
	// Use this for initialization
	public override void Initialize () 
	{
		this.menuManager = VD_MenuManager.Instance;
		base.Initialize();
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		if (this.isElementPressUpAndFingerReleased())
		{
			this.menuManager.SetGameState(this.menuManager.GetGameStateBeforePause());
		}
	}
}
