/*
 * A back button on the profile screen that turns off the input manager's keyboard mode on release.
 */
using UnityEngine;

public class VD_HudButtonProfileBackMainMenu : VD_HudButton 
{
	public VD_HudButtonProfileBackMainMenu() : base()
	{
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		if (this.isElementPressUpAndFingerReleased())
		{
			this.inputManager.SetInputKeyboardModeActive(false);
		}
	}
}
