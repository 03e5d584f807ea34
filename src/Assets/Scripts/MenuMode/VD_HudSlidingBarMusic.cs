/*
 * Music volume sliding bar that also previews audio: while activated it plays Born_Paint on itself
 * and its first child, resumes a paused song and plays the menu voice line. It stops them when
 * none of the music, SFX or voice bars is activated. Its value sets the song volume, starting from
 * the current volume when added, and previews also stop on Reset and on removal from the HUD.
 */
using UnityEngine;

public class VD_HudSlidingBarMusic : VD_HudSlidingBar
{

	public static VD_HudSlidingBarMusic Instance;
	
	private VD_HudSlidingBarSFX fxBar = null;
	private VD_HudSlidingBarVoice voiceBar = null;
	
	public Mesh NotSelectedBall;
	public Mesh SelectedBall;
	
	private VD_Text voiceTest;

	private void Awake()
	{
		Instance = this;	
	}	
	public override void Initialize ()
	{
		base.Initialize ();
		// The SFX and voice bars come from their static Instance fields, so their Awake must run
		// before this Initialize, or ApplyHudElementEffects throws on null.
		fxBar = VD_HudSlidingBarSFX.Instance;
		voiceBar = VD_HudSlidingBarVoice.Instance;
		VD_TextManager textManager = VD_TextManager.Instance;
		// voiceTest supplies the preview voice; when it has no voice, the voice steps are skipped.
		voiceTest = textManager.GetText("Menu","voice");	
	}
	
	public override void Reset ()
	{
		base.Reset();
		audioManager.StopFx("Born_Paint",gameObject);
		audioManager.StopFx("Born_Paint",gameObject.transform.GetChild(0).gameObject);

		if(voiceTest.GetVoice()!= null)
			audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);
	}
	
	
	public override void OnAddedToHudManager ()
	{
		SetSlidingBarValue(audioManager.GetSongVolume());
		base.OnAddedToHudManager();
	}
	
	public override void OnRemovedFromHudManager ()
	{
		audioManager.StopFx("Born_Paint",gameObject);
		audioManager.StopFx("Born_Paint",gameObject.transform.GetChild(0).gameObject);
		if(audioManager.IsSongPaused())
		{
			audioManager.PauseSong();
		}

		if(voiceTest.GetVoice()!= null)
			audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);

		base.OnRemovedFromHudManager();	
	}
	
	protected override void OnUpdateSlidingBarValue (float slidingValue)
	{
		audioManager.SetSongVolume(slidingValue);
	}
	
	public override void ApplyHudElementEffects ()
	{
		if(mForceSelectedMesh)
		{
			transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;
		}
		else if(isTouched)
		{
			transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;
		}
		else
		{
			transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = NotSelectedBall;		
		}
		
		if(isElementActivated())
		{
			audioManager.PlayFx("Born_Paint",gameObject);
			audioManager.PlayFx("Born_Paint",gameObject.transform.GetChild(0).gameObject);
			if(audioManager.IsSongPaused())
			{
				audioManager.PlayCurrentSong();
			}

			if(voiceTest.GetVoice() != null)
				audioManager.PlayVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject, true);

		}
		else if(fxBar.isElementActivated()==false &&
				voiceBar.isElementActivated() == false)
		{
			audioManager.StopFx("Born_Paint",gameObject);
			audioManager.StopFx("Born_Paint",gameObject.transform.GetChild(0).gameObject);
			if(audioManager.IsSongPaused())
			{
				audioManager.PauseSong();
			}

			if(voiceTest.GetVoice() != null)
				audioManager.StopVoice(voiceTest.GetVoice().clipName, voiceTest.GetVoice().gameObject);
		}
		
		base.ApplyHudElementEffects();
	}
}
