/*
 * The main-menu play button sends the player down one of three paths on release. An empty or
 * corrupted selected profile goes to first-time name entry. A profile at level 0, or a default
 * select-level state of MainMenu, goes to first-time control selection. Anything else shows a
 * black loading screen, and Update waits for it to become opaque before loading "SelectLevel" in
 * the default select-level state.
 */
using UnityEngine;

public class VD_HudButtonPlayGame : VD_HudText 
{
	private VD_ProfileManager profileManager;
	private VD_GameWorldManager gameWorldManager;
	private bool hasBeenActivated;
	private VD_HudLoading hudLoading;
	protected VD_MenuManager menuManager;
	
	public VD_HudButtonPlayGame() : base()
	{
	}
	
	public override void Reset()
	{
		base.Reset();
		this.hasBeenActivated = false;
	}
	
	// Use this for initialization
	public override void Initialize ()
	{
		menuManager = VD_MenuManager.Instance;
		this.profileManager = VD_ProfileManager.Instance;
		this.gameWorldManager = VD_GameWorldManager.Instance;
		this.hudLoading = VD_HudLoading.Instance;
		base.Initialize();
	}
	
	public override void ApplyHudElementEffects()
	{	
		base.ApplyHudElementEffects();
		
		// The hasBeenActivated check ignores further releases while the loading screen is fading
		// in.
		if (this.isElementPressUpAndFingerReleased() && !this.hasBeenActivated)
		{
			if (this.profileManager.SelectedProfileIsEmptyOrCorrupted())
			{
				menuManager.SetGameState(GameState.KeyboardInputProfileNameFirstTime);
			}
			else if (this.profileManager.GetSelectedProfileLevel() == 0 || menuManager.GetDefaultSelectLevelState() == GameState.MainMenu)
			{
				menuManager.SetGameState(GameState.SelectControlsFirstTime);
			}
			else
			{
				this.hudLoading.SetColor(LoadingColor.Black);
				this.hudLoading.Show(true,true);
				this.hasBeenActivated = true;
			}
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		if (this.hasBeenActivated && this.hudLoading.IsOpaque())
		{
			this.hasBeenActivated = false;
			this.gameWorldManager.LoadLevel("SelectLevel", false, menuManager.GetDefaultSelectLevelState());
		}
	}
}
