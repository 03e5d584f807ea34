/*
 * Adds a "Rain" sound effect to the menu background tree. It is started on this object when the
 * object fades in or is made visible, and stopped when it fades out or is hidden, each time after
 * the base class has handled its children.
 */
using UnityEngine;

public class VD_MenuBackgroundWithFadeSound : VD_MenuBackground
{
	private VD_AudioManager audioManager;
	
	//----------------------------------------
	//
	//							PUBLIC METHODS
	//
	//----------------------------------------
	//---------------------------------------
	public override void	Initialize()
	{
		base.Initialize();	
		
		audioManager = VD_AudioManager.Instance;		
	}
	
	//---------------------------------------
	public override void FadeIn()
	{
		base.FadeIn();
		// FadeIn and SetVisible differ only in PlayFx's last argument, as do the matching StopFx
		// calls.
		audioManager.PlayFx("Rain", gameObject, true, true);
	}
	
	//---------------------------------------
	public override void FadeOut()
	{
		base.FadeOut();
		audioManager.StopFx("Rain", gameObject, true);
	}
	
	//----------------------------------------
	public override void SetVisible()
	{
		base.SetVisible();
		audioManager.PlayFx("Rain", gameObject, true, false);
	}
	
	//----------------------------------------
	public override void SetInvisible()
	{
		base.SetInvisible();
		audioManager.StopFx("Rain", gameObject, false);
	}
}
