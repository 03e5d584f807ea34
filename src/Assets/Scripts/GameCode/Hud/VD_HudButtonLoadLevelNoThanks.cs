/*
 * A button that, once pressed and released, brings time back to normal speed, stops voice and
 * effects, shows a black loading screen and fades out the song. Update then waits until that
 * screen is fully opaque before it hides the focus-point overlays, saves the profile and loads the
 * "Menu" level in the MainMenu state. The hasBeenActivated flag carries the press from
 * ApplyHudElementEffects over to Update, and Reset clears it.
 */
using UnityEngine;

public class VD_HudButtonLoadLevelNoThanks : VD_HudButtonWithText 
{
	private VD_HudLoading hudLoading;
	private VD_ProfileManager profileManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_HudFocusPointDarkness hudFocusDarkness;
	private VD_HudFocusPointLightSpark hudFocusLightSpark;
	private bool hasBeenActivated;

	/// <summary>
	/// Passed as the second argument to LoadLevel when the menu is loaded; it defaults to true.
	/// </summary>
	public bool changeSong = true;

	public VD_HudButtonLoadLevelNoThanks() : base()
	{

	}

	// Use this for initialization
	public override void Initialize ()
	{
		this.hudFocusDarkness = VD_HudFocusPointDarkness.Instance;
		this.hudFocusLightSpark = VD_HudFocusPointLightSpark.Instance;
		this.hudLoading = VD_HudLoading.Instance;
		this.profileManager = VD_ProfileManager.Instance;
		this.gameWorldManager = VD_GameWorldManager.Instance;
		base.Initialize();
	}


	public override void Reset()
	{
		base.Reset();
		// Keeps this button's press sound out of the world manager's effect pausing, since the
		// press handler expects time may be stopped.
		this.gameWorldManager.PreventFxFromPausing(this.soundOnPressed, this.gameObject);
		this.hasBeenActivated = false;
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
		// Update can run before Initialize, and returning here avoids touching managers that are
		// still unset.
		if (!this.IsInitialized())
		{
			return;
		}

		base.Update();

		if (this.hasBeenActivated && this.hudLoading.IsOpaque())
		{
			// Cleared before the save and load so they happen once per press, even though Update
			// runs every frame.
			this.hasBeenActivated = false;
			this.hudFocusDarkness.ForceHide();
			this.hudFocusLightSpark.ForceHide();
			this.profileManager.CheckColorEventsClearedLevelsAndGetColors();
			this.profileManager.SaveGame();
			this.gameWorldManager.LoadLevel("Menu", this.changeSong, GameState.MainMenu);
		}
	}
}
