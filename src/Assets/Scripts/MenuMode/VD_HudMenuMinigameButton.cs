/*
 * Menu button that moves to gameStateWhenPressed on release, and on its first effects pass links
 * its up and left neighbours to the ApplyResolution element when one exists.
 */
using UnityEngine;

public class VD_HudMenuMinigameButton : VD_HudButton
{
	protected VD_MenuManager menuManager;

	public GameState gameStateWhenPressed;

	private bool mInit;

	public override void Initialize ()
	{
		menuManager = VD_MenuManager.Instance;
		mInit = false;
		base.Initialize ();
	}
	public override void ApplyHudElementEffects ()
	{

		// mInit is cleared in Initialize, so this lookup runs once after each Initialize.
		if(mInit == false)
		{
			if(hudManager.GetHudElement("ApplyResolution") != null)
			{
				mUpHudElement = hudManager.GetHudElement("ApplyResolution");
				mLeftHudElement = hudManager.GetHudElement("ApplyResolution");
			}
			
			mInit = true;
		}

		base.ApplyHudElementEffects();
			
		if(isElementPressUpAndFingerReleased())
		{
			menuManager.SetGameState(gameStateWhenPressed);
		}
	}

}
