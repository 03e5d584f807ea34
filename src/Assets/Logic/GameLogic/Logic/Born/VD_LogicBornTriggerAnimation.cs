/*
 * Reacts when the trigger activates, meaning the Born's physics object is inside it and, if
 * activateOnlyWhenBorn is set, the camera is on the trigger's screen. It can restart a sprite
 * animation and play a sound once, and it plays animationToPlay on every Animation in packeds,
 * with sound and rumble. animDone and activatedOneTime limit these to the first activation. Reset
 * sets packeds back to "Idle", hides the sprite and clears both flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_LogicBornTriggerAnimation : VD_LogicBornTrigger {
	
	public List<Animation> packeds;
	public string animationToPlay;
	public float timeToRumbleDelay = 0.3f;
	private	bool activatedOneTime;
	private string soundToPlay = string.Empty;
	public bool ignorePositionForPlayingSound = true;
	
	public bool haveToActivateAPackedAnimation = false;
	public string animName;
	[System.NonSerialized]
	public bool animDone = false;
	private VD_GraphicsSprite sprite;
	
	public bool doRumble = true;
	public bool longRocks;
	
	public override void Initialize ()
	{	
		if(haveToActivateAPackedAnimation)
			sprite = GetComponent(typeof(VD_GraphicsSprite)) as VD_GraphicsSprite;
		
		VD_AudioComponent audio = GetComponent<VD_AudioComponent>();
		if(audio != null)
			soundToPlay = audio.clipName;
		
		base.Initialize ();
	}
	
	//Override Class Functions
	public override void OnActivated ()
	{
		base.OnActivated ();

		if(haveToActivateAPackedAnimation && !animDone)
		{
			// Disabling and then enabling the sprite makes the animation start again from a fresh
			// state.
			sprite.Disable();
			sprite.Enable();
			sprite.SetAnimation(animName);
			gameWorldManager.PlayFx(soundToPlay, GetFxGameObject(), ignorePositionForPlayingSound);
			animDone = true;
		}
		
		for(int i = 0; i < packeds.Count; i++)
		{
			// The same flag is checked for every entry, so on first activation each packed
			// animation plays and a sound and rumble are requested once per entry: three packeds
			// give three requests. Rumble only fires when PlayFx returns true.
			if(!activatedOneTime)
			{
				packeds[i].gameObject.GetComponent<Animation>().Play(animationToPlay);
				if(gameWorldManager.PlayFx(soundToPlay, GetFxGameObject(), ignorePositionForPlayingSound))
				{
					if(doRumble)
					{
						if(!longRocks)
						{
							gameWorldManager.ActivateRamble(RambleType.Fire,true,true);
							gameWorldManager.ActivateRamble(RambleType.Rocks,true,true,timeToRumbleDelay);
						}
						else
						{
							gameWorldManager.ActivateRamble(RambleType.Fire,true,true);
							gameWorldManager.ActivateRamble(RambleType.Rocks2,true,true,timeToRumbleDelay);
						}
					}
				}
			}
		}
		// Set after the loop, so later activations skip the packeds until Reset.
		activatedOneTime = true;
	}
	public override void OnDisactivated ()
	{
		base.OnDisactivated ();
	}
	
	public override void Reset ()
	{
		if(haveToActivateAPackedAnimation)
			sprite.Disable();
		
		for(int i = 0; i < packeds.Count; i++)
		{
			packeds[i].gameObject.GetComponent<Animation>().Play("Idle");
		}
		
		activatedOneTime = false;
		animDone = false;
		base.Reset ();
	}
}
