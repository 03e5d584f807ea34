/*
 * Reset button for a level or minigame that works in two phases. A release starts a black loading
 * screen and flags the request. Update then waits for the loading screen to become opaque before
 * restoring the pre-pause menu state, unpausing and returning to the last checkpoint. The reset
 * therefore happens behind the fade rather than on the release frame.
 */
using UnityEngine;

public class VD_HudButtonResetLevelMinigame : VD_HudButton
{
    private bool hasBeenActivated = false;

    protected VD_GameWorldManager gameWorldManager = null;
    protected VD_MenuManager      menuManager = null;
    protected VD_HudLoading       hudLoading = null;

    public override void Initialize()
    {
        menuManager = VD_MenuManager.Instance;
        gameWorldManager = VD_GameWorldManager.Instance;
        hudLoading = VD_HudLoading.Instance;

        base.Initialize();
    }

    public override void ApplyHudElementEffects()
    {
        base.ApplyHudElementEffects();

        if(this.isElementPressUpAndFingerReleased())
        {           
            Time.timeScale = 1;
            this.audioManager.StopAllVoiceAndFx();

            hudLoading.SetColor(LoadingColor.Black);
            hudLoading.Show(true, false);

            hasBeenActivated = true;

            VD_LogicChangeLevel logicChangeLevel = VD_LogicChangeLevel.Instance;

            // Unity objects convert to bool, so the cancel is skipped when no change-level
            // instance exists.
            if(logicChangeLevel)
            { 
                logicChangeLevel.CancelChangeLevel();
            }
        }
    }

    public override void Reset()
    {
        base.Reset();

        gameWorldManager.PreventFxFromPausing(this.soundOnPressed, this.gameObject);
    }

    public override void Update()
    {
        if (!this.IsInitialized())
            return;

        base.Update();

        // hasBeenActivated is cleared first so later frames don't repeat the reset. The pre-pause
        // menu state is restored before unpausing.
        if (hasBeenActivated && hudLoading.IsOpaque())
        {
            hasBeenActivated = false;
            menuManager.SetGameStateBeforePause();
            gameWorldManager.Unpause();
            gameWorldManager.ResetAndReturnToLastCheckPoint(true);
        }
    }
}
