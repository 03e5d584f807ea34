/*
 * A profile-screen button that leaves keyboard mode on release and then moves on. If every profile
 * is empty or corrupted it goes to first-time name entry. If the selected profile is at level 0 it
 * fades out and loads the first level. Otherwise it goes to the default select-level state.
 */
using UnityEngine;

public class VD_HudButtonProfileToPlayGame : VD_HudButton 
{
	
	private VD_ProfileManager profileManager;
	protected VD_MenuManager menuManager;
	
	public VD_HudButtonProfileToPlayGame() : base()
	{
	}
	
	// Use this for initialization
	public override void Initialize ()
	{
		menuManager = VD_MenuManager.Instance;
		this.profileManager = VD_ProfileManager.Instance;
		base.Initialize();
	}
	
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		if (this.isElementPressUpAndFingerReleased())
		{
			this.inputManager.SetInputKeyboardModeActive(false);
			if (this.profileManager.AllProfilesAreEmptyOrCorrupted())
			{
				menuManager.SetGameState(GameState.KeyboardInputProfileNameFirstTime);
			}
			else if (this.profileManager.GetSelectedProfileLevel() == 0)
			{
				menuManager.DoFadeOutAndLoadFirstLevel();
			}
			else
			{
				menuManager.SetGameState(this.menuManager.GetDefaultSelectLevelState());
			}
		}
	}	
}
