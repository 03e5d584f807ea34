/*
 * Menu button with a text label that, once pressed and released, asks the menu manager to switch
 * to the game state set in gameStateWhenPressed.
 */
using UnityEngine;

public class VD_HudMenuButtonWithText : VD_HudButtonWithText
{
	protected VD_MenuManager menuManager;

	public GameState gameStateWhenPressed;

	public override void Initialize ()
	{
		menuManager = VD_MenuManager.Instance;
		base.Initialize ();
	}

	public override void ApplyHudElementEffects ()
	{
		base.ApplyHudElementEffects();
			
		if(isElementPressUpAndFingerReleased())
		{
			menuManager.SetGameState(gameStateWhenPressed);
		}


	}

}
