/*
 * Text button that loads LevelToLoad into mStateToLoad behind a black loading screen. A release
 * restores time scale, stops voices and effects, starts the fade and song fade-out, and flags the
 * request; it is ignored when LevelToLoad is already the loaded scene. Update waits until the
 * loading screen is opaque, then hides both focus-point overlays, checks colour events, saves and
 * loads. Reset clears any pending request.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextLoadLevel : VD_HudText
{
	protected VD_GameWorldManager gameWorldManager = null;
	
    public GameState mStateToLoad;
	
	public string LevelToLoad;

    private VD_HudLoading hudLoading = null;
    private VD_ProfileManager profileManager = null;
    private VD_HudFocusPointDarkness hudFocusDarkness = null;
    private VD_HudFocusPointLightSpark hudFocusLightSpark = null;

    private bool hasBeenActivated = false;
	
	public override void Initialize()
	{
        hudFocusDarkness = VD_HudFocusPointDarkness.Instance;
        hudFocusLightSpark = VD_HudFocusPointLightSpark.Instance;

        this.hudLoading = VD_HudLoading.Instance;
        this.profileManager = VD_ProfileManager.Instance;
        this.gameWorldManager = VD_GameWorldManager.Instance;

		base.Initialize();
	}

    public override void Reset()
    {
        base.Reset();

        this.gameWorldManager.PreventFxFromPausing(this.soundOnPressed, this.gameObject);

        this.hasBeenActivated = false;
    }
	
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		// Comparing with the loaded scene name stops the button from reloading the level it is
		// already in.
		if(this.isElementPressUpAndFingerReleased() && Application.loadedLevelName != this.LevelToLoad)
		{
            Time.timeScale = 1;
            this.audioManager.StopAllVoiceAndFx();

            hudLoading.SetColor(LoadingColor.Black);
            hudLoading.Show(true, true);

            hasBeenActivated = true;
            this.gameWorldManager.FadeOutSong();
		}
	}

    public override void Update()
    { 
        if (!IsInitialized())
            return;

        base.Update();

        if(hasBeenActivated && hudLoading.IsOpaque())
        {
            // Cleared first so later frames don't repeat the sequence.
            this.hasBeenActivated = false;

            hudFocusDarkness.ForceHide();
            hudFocusLightSpark.ForceHide();
            
            // The colour check and save both run before LoadLevel, so progress is written before
            // the scene changes.
            profileManager.CheckColorEventsClearedLevelsAndGetColors();
            profileManager.SaveGame();
            gameWorldManager.LoadLevel(LevelToLoad, false, mStateToLoad);
        }
    }
}
