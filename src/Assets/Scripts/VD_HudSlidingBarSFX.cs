/*
 * Drives a HUD sliding bar that sets the sound-effect volume. When added, it loads the stored FX
 * volume into the bar, and each bar change is written back through the audio manager. While the
 * bar is activated it plays the "Born_Paint" effect on itself and its first child, resumes a
 * paused song and plays the voice attached to the "voice" entry of the "Menu" text pack. Removal,
 * Reset and release stop those sounds. It finds the music and voice bars through their static
 * Instance fields, so their Awake must run before this Initialize.
 */
using UnityEngine;

public class VD_HudSlidingBarSFX : VD_HudSlidingBar
{
    /// <summary>
    /// Assigned in Awake and read by the other bars' Initialize; if several of these exist, the
    /// last one to wake is the one they see.
    /// </summary>
    public static VD_HudSlidingBarSFX Instance;
	
    private VD_HudSlidingBarMusic musicBar;
    private VD_HudSlidingBarVoice voiceBar;
    private VD_Text voiceTest;

    public Mesh NotSelectedBall;
    public Mesh SelectedBall;

    
    private void Awake()
    {
        Instance = this;
    }
    public override void Initialize()
    {
        base.Initialize();

        // These are null if those bars have not run Awake yet, and ApplyHudElementEffects
        // dereferences both.
        musicBar = VD_HudSlidingBarMusic.Instance;
        voiceBar = VD_HudSlidingBarVoice.Instance;

        VD_TextManager l_oTextManager = VD_TextManager.Instance;
        // GetVoice on this text may return null, so each use below checks it first.
        voiceTest = l_oTextManager.GetText("Menu", "voice");
    }


    public override void OnAddedToHudManager()
    {
        // Loads the stored FX volume into the bar before the base class handles being added.
        SetSlidingBarValue(audioManager.GetFXVolume());
        base.OnAddedToHudManager();
    }
    public override void OnRemovedFromHudManager()
    {
        audioManager.StopFx("Born_Paint", this.gameObject);
        // GetChild(0) needs the object to have at least one child; the effect is stopped on both
        // objects because it is played on both.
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
        // Each bar movement becomes the new global FX volume.
        audioManager.SetFXVolume(slidingValue);
    }

    public override void Reset()
    {
        base.Reset();

        audioManager.StopFx("Born_Paint", this.gameObject);
        audioManager.StopFx("Born_Paint", this.gameObject.transform.GetChild(0).gameObject);

        if(voiceTest.GetVoice()!= null)
            audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);
    }

    public override void ApplyHudElementEffects()
    {
        // The ball shows the selected mesh when forced or touched, and the plain mesh otherwise.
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

            if (voiceTest.GetVoice()!=null)
            {
                audioManager.PlayVoice(voiceTest.GetVoice().clipName,voiceTest.GetVoice().gameObject,true);
            }
        }
        else if (!musicBar.isElementActivated() && !voiceBar.isElementActivated())
        {
            // Sounds are stopped only when neither the music bar nor the voice bar is activated,
            // so releasing this bar does not cut audio those bars are still playing.
            if (voiceTest.GetVoice() !=  null)
            {
                audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);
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
}
