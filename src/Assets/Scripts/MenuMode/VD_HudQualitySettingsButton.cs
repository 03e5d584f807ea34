/*
 * Button that opens the quality options, choosing its navigation target and the state it opens by
 * whether the game is in menu mode or paused.
 */
using UnityEngine;

public class VD_HudQualitySettingsButton : VD_HudMenuButtonWithText
{
	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		if(menuManager.IsMenuMode(menuManager.GetGameState()) == true)
		{
			mDownHudElement = hudManager.GetHudElement("SettingsBackToMainMenu");
			mRightHudElement = hudManager.GetHudElement("SettingsBackToMainMenu");
		}
		else
		{
			mDownHudElement = hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu");
			mRightHudElement = hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu");
		}
	}

	/// <summary>
	/// Replaces the parent's effects without calling base, so gameStateWhenPressed is ignored and
	/// the target state comes from the current mode.
	/// </summary>
	public override void ApplyHudElementEffects ()
	{
		SetTouched(isElementActivated());
		
		if(isElementPressDown())
		{
			PlaySound();
		}
		
		if(isElementPressUpAndFingerReleased())
		{
			if(menuManager.IsMenuMode(menuManager.GetGameState()) == true)
			{
				menuManager.SetGameState(GameState.QualityOptions);
			}
			else
			{
				menuManager.SetGameState(GameState.PauseQualityOptions);
			}
		}
	}
	
}
