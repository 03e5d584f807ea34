/*
 * Back button for the settings screen: on press-up with the finger released, it asks the menu
 * manager to switch to gameStateWhenPressed.
 */
using UnityEngine;

public class VD_HudMenuSettingsBackToMainMenu : VD_HudButton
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
