/*
 * On/off toggle that resets to enabled and off, exposes the last awakened instance through
 * Instance, and links right navigation to the back button of the current context.
 */
using UnityEngine;

public class VD_HudRenderToTexturePaintings : VD_HudOnOffToggle
{

	public static VD_HudRenderToTexturePaintings Instance;
	
	private void Awake()
	{
		Instance = this;
	}	

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		mRightHudElement = hudManager.GetHudElement(GetBackToSettingsName());
	}

	protected override bool ResetIsDisabled ()
	{
		return false;
	}
	
	protected override bool ResetIsOn ()
	{
		return false;
	}
	
	protected override void SetOn ()
	{
		base.SetOn();
	}

	protected override void SetOff ()
	{
		base.SetOff();
	}

	/// <summary>
	/// Menu mode gets the quality settings back button; otherwise the pause variant is used.
	/// </summary>
	private string GetBackToSettingsName()
	{
		if( mMenuManager.IsMenuMode(mMenuManager.GetGameState()))
		{
			return "QualitySettingsBackToSettings";
		}
		else
		{
			return "PauseQualityOptionsBackToPauseSettings";
		}
	}
}
