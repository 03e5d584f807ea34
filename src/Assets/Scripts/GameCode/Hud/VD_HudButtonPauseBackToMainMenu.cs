/*
 * A pause-menu exit button that uses the same press-to-black-screen flow, but its destination
 * depends on where the game was before pausing. Once the loading screen is opaque, Update hides
 * the focus overlays, saves, and then picks a target state. After a minigame the target is
 * ExtrasMenu; otherwise it is the menu manager's default select-level state. A MainMenu target
 * loads "Menu", and any other target loads "SelectLevel". hasBeenActivated is public but not
 * serialized, so it starts false and is not stored with the scene.
 */
using UnityEngine;

public class VD_HudButtonPauseBackToMainMenu : VD_HudText 
{
	/// <summary>
	/// Public, but Update overwrites it before every load, so a value set in the inspector is
	/// replaced.
	/// </summary>
	public string levelName;
	[System.NonSerialized] public bool hasBeenActivated;

	public LevelFlags nextLevelFlags;
	private VD_HudLoading hudLoading;
	private VD_MenuManager menuManager;
	private VD_ProfileManager profileManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_HudFocusPointDarkness hudFocusDarkness;
	private VD_HudFocusPointLightSpark hudFocusLightSpark;

	// Use this for initialization
	public override void Initialize () 
	{
		this.hudFocusDarkness = VD_HudFocusPointDarkness.Instance;
		this.hudFocusLightSpark = VD_HudFocusPointLightSpark.Instance;
		this.hudLoading = VD_HudLoading.Instance;
		this.menuManager = VD_MenuManager.Instance;
		this.profileManager = VD_ProfileManager.Instance;
		this.gameWorldManager = VD_GameWorldManager.Instance;
		base.Initialize();
	}


	public override void Reset()
	{
		base.Reset();
		this.gameWorldManager.PreventFxFromPausing(this.soundOnPressed, this.gameObject);
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		if (this.isElementPressUpAndFingerReleased())
		{
			Time.timeScale = 1;
			this.audioManager.StopAllVoiceAndFx();
			this.hudLoading.SetColor(LoadingColor.Black);
			this.hudLoading.Show(true, true);
			this.hasBeenActivated = true;
			gameWorldManager.FadeOutSong();
		}
	}

	public override void Update()
	{
		if (!this.IsInitialized())
		{
			return;
		}

		base.Update();

		// Waiting for IsOpaque means the scene change happens only while the black screen fully
		// covers the view.
		if (this.hasBeenActivated && this.hudLoading.IsOpaque())
		{
			this.hasBeenActivated = false;
			this.hudFocusDarkness.ForceHide();
			this.hudFocusLightSpark.ForceHide();
			this.profileManager.CheckColorEventsClearedLevelsAndGetColors();
			this.profileManager.SaveGame();

			GameState toGameState;
			
			// Si estamos en un minijuego, volvemos a los extras, y si no, al sitio normal
			if (menuManager.GetGameStateBeforePause() == GameState.Minigame)
			{
				toGameState = GameState.ExtrasMenu;
			}
			else
			{
				toGameState = this.menuManager.GetDefaultSelectLevelState();
			}
			
			// Example: if the state before pause was Minigame, the target is ExtrasMenu, so
			// "SelectLevel" is loaded in that state; if the default select state is MainMenu,
			// "Menu" is loaded instead.
			if (toGameState == GameState.MainMenu)
			{
				this.levelName = "Menu";
			}
			else
			{
				this.levelName = "SelectLevel";
			}

			this.gameWorldManager.LoadLevel(levelName, true, toGameState);
		}
	}
}
