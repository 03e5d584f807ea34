/*
 * Drives a HUD sliding bar that sets the voice volume, using the same preview logic as the FX bar.
 * On being added it loads the stored voice volume, and each bar change goes back through
 * SetVoiceVolume. While activated it plays "Born_Paint" on itself and its first child, resumes a
 * paused song and plays the voice of the "Menu"/"voice" text. Removal, Reset and release stop
 * those sounds. It also keeps the menu manager so GetPauseName can choose a screen name from the
 * current game state. The music and FX bars are read from their static Instance fields, so those
 * Awake calls must come first.
 */
using UnityEngine;

public class VD_HudSlidingBarVoice : VD_HudSlidingBar
{
    /// <summary>
    /// Set in Awake; the other bars read it during Initialize.
    /// </summary>
    public static VD_HudSlidingBarVoice Instance;
	
    private VD_HudSlidingBarMusic musicBar;
    private VD_HudSlidingBarSFX fxBar;
    private VD_Text voiceTest;

    public Mesh NotSelectedBall;
    public Mesh SelectedBall;

    protected VD_MenuManager menuManager;
    private void Awake()
    {
        Instance = this;
    }
    public override void Initialize()
    {
        base.Initialize();

        // Null here if those bars have not woken yet; ApplyHudElementEffects calls
        // isElementActivated on both.
        musicBar = VD_HudSlidingBarMusic.Instance;
        fxBar = VD_HudSlidingBarSFX.Instance;

        VD_TextManager l_oTextManager = VD_TextManager.Instance;
        voiceTest = l_oTextManager.GetText("Menu", "voice");

        menuManager = VD_MenuManager.Instance;
    }


    public override void OnAddedToHudManager()
    {
        // Starts the bar at the stored voice volume before the base class runs its own add logic.
        SetSlidingBarValue(audioManager.GetVoiceVolume());
        base.OnAddedToHudManager();
    }
    public override void OnRemovedFromHudManager()
    {
        audioManager.StopFx("Born_Paint", this.gameObject);
        // Needs a first child to exist, since GetChild(0) is used on every play and stop.
        audioManager.StopFx("Born_Paint", this.gameObject.transform.GetChild(0).gameObject);

        if (audioManager.IsSongPaused())
        {
            audioManager.PauseSong();
        }

        if (voiceTest.GetVoice() != null)
        {
            audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);
        }

        base.OnRemovedFromHudManager();
    }
    protected override void OnUpdateSlidingBarValue(float slidingValue)
    {
        // Each bar movement sets the global voice volume.
        audioManager.SetVoiceVolume(slidingValue);
    }

    public override void Reset()
    {
        base.Reset();

        audioManager.StopFx("Born_Paint", this.gameObject);
        audioManager.StopFx("Born_Paint", this.gameObject.transform.GetChild(0).gameObject);

        if (voiceTest.GetVoice() != null)
            audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);
    }

    public override void ApplyHudElementEffects()
    {
        // The selected ball mesh is shown when forced or touched, and the plain one otherwise.
        if (mForceSelectedMesh)
        {
            transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;
        }
        else if (isTouched == true)
        {
            transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;
        }
        else
        {
            transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = NotSelectedBall;
        }


        if (isElementActivated() == true)
        {
            audioManager.PlayFx("Born_Paint", this.gameObject);

            audioManager.PlayFx("Born_Paint", this.gameObject.transform.GetChild(0).gameObject);

            if (audioManager.IsSongPaused())
            {
                audioManager.PlayCurrentSong();
            }

            // Unlike the FX bar, this also skips a voice whose clip name is empty or whose object
            // is missing.
            VD_AudioComponent voice = voiceTest.GetVoice();
            if (voice != null && voice.clipName != string.Empty && voice.gameObject != null)
            {
                audioManager.PlayVoice(voice.clipName, voice.gameObject, true);
            }
        }
        else if( !musicBar.isElementActivated() && !fxBar.isElementActivated())
        {
            // The stop branch runs only when neither the music bar nor the FX bar is activated, so
            // a release here leaves their sounds playing.
            VD_AudioComponent voice = voiceTest.GetVoice();
            if (voice != null && voice.clipName != string.Empty && voice.gameObject != null)
            {
                audioManager.StopVoice(voice.clipName, voice.gameObject);
            }

            audioManager.StopFx("Born_Paint", this.gameObject);

            audioManager.StopFx("Born_Paint", this.gameObject.transform.GetChild(0).gameObject);

            if (audioManager.IsSongPaused())
            {
                audioManager.PauseSong();
            }
        }
        base.ApplyHudElementEffects();

    }

    /// <summary>
    /// Returns "SettingsBackToMainMenu" when the menu manager reports the current game state as a
    /// menu mode, and "PauseSettingsBackToPauseMainMenu" otherwise.
    /// </summary>
    string GetPauseName()
    {
        if (menuManager.IsMenuMode(menuManager.GetGameState()))
            return "SettingsBackToMainMenu";
        else
            return "PauseSettingsBackToPauseMainMenu";
    }
}
