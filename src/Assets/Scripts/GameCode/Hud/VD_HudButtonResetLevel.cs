/*
 * A pause-menu button that restarts from the last checkpoint. On release it restores time, stops
 * voice and effects, shows a black loading screen and cancels any pending level change. Once the
 * screen is opaque, Update restores the pre-pause game state, unpauses the world and resets to the
 * last checkpoint.
 */
using UnityEngine;

public class VD_HudButtonResetLevel : VD_HudText
{
	protected VD_GameWorldManager gameWorldManager;
	protected VD_MenuManager menuManager;
	protected VD_HudLoading hudLoading;
	private bool hasBeenActivated = false;

	public VD_HudButtonResetLevel() : base()
	{

	}	

	// Use this for initialization
	public override void Initialize () 
	{
		this.menuManager = VD_MenuManager.Instance;
		this.gameWorldManager = VD_GameWorldManager.Instance;
		this.hudLoading = VD_HudLoading.Instance;
		base.Initialize();
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		if (this.isElementPressUpAndFingerReleased())
		{
			Time.timeScale = 1;
			this.audioManager.StopAllVoiceAndFx();
			this.hudLoading.SetColor(LoadingColor.Black);
			this.hudLoading.Show(true, false);
			this.hasBeenActivated = true;

			VD_LogicChangeLevel wLogicChangeLevel = VD_LogicChangeLevel.Instance;
			// There may be no level-change instance, so the cancel is skipped when none exists.
			if (wLogicChangeLevel)
			{
				wLogicChangeLevel.CancelChangeLevel();
			}
		}
	}

	public override void Reset()
	{
		base.Reset();
		this.gameWorldManager.PreventFxFromPausing(this.soundOnPressed, this.gameObject);
	}

	public override void Update()
	{
		// Update can run before Initialize, and returning here avoids using managers that are
		// still unset.
		if (!this.IsInitialized())
		{
			return;
		}
		
		base.Update();
		
		if (this.hasBeenActivated && this.hudLoading.IsOpaque())
		{
			// Cleared first so the checkpoint reset runs once per press, even though Update runs
			// every frame.
			this.hasBeenActivated = false;
			this.menuManager.SetGameStateBeforePause();
			this.gameWorldManager.Unpause();
			this.gameWorldManager.ResetAndReturnToLastCheckPoint(true);
		}
	}

}
