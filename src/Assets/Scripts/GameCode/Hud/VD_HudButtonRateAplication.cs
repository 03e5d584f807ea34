/*
 * A menu button that creates its own RateApp helper at initialisation, giving it the world and
 * profile managers, and calls ForceRateApp on it on release.
 */
using UnityEngine;

public class VD_HudButtonRateAplication : VD_HudMenuButton
{
	private RateApp rateApp;

	public VD_HudButtonRateAplication() : base()
	{

	}

	public override void Initialize()
	{
		base.Initialize();
		rateApp = new RateApp();
		rateApp.Initialize(VD_GameWorldManager.Instance, VD_ProfileManager.Instance);
	}
	
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		if (this.isElementPressUpAndFingerReleased())
		{
			rateApp.ForceRateApp();	
		}
	}



}
