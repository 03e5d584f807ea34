/*
 * An arrow button that changes the resolution index held by the shared VD_HudScreenResolutionApply
 * instance. Left steps back and right steps forward, wrapping at both ends. Only the index changes
 * here; applying the resolution is left to the apply button.
 */
using UnityEngine;

public class VD_HudScreenResolutionButton : VD_HudButton
{
	public bool Left;
	
	private VD_HudScreenResolutionApply applyButton;
	
	public override void Initialize ()
	{
		base.Initialize ();
		applyButton = VD_HudScreenResolutionApply.Instance;
	}
	
	public override void Reset ()
	{
		base.Reset();
	}
	
	public override void ApplyHudElementEffects ()
	{
		base.ApplyHudElementEffects();
		
		// Acts on release, not on press.
		if(isElementPressUpAndFingerReleased())
		{
			if(Left)
			{
				SetPreResolution();
			}
			else
			{
				SetNextResolution();
			}
		}
	}
	
	public override void SetTouched(bool touched)
	{
		base.SetTouched(touched);
	}
	
	private void SetNextResolution()
	{
		// Wraps past the end. With 4 resolutions, index 3 becomes (3+1)%4 = 0.
		int number = (applyButton.GetCurrentIndexResolution()+1)%(VD_ConfigurationManager.GetInstance().GetResolutions().Length);
		applyButton.SetCurrentIndexResolution(number);
	}
	
	private void SetPreResolution()
	{
		int number = applyButton.GetCurrentIndexResolution()-1;
		
		// Wraps below zero. With 4 resolutions, index 0 becomes -1, then 3.
		if(number<0)
			number = VD_ConfigurationManager.GetInstance().GetResolutions().Length-1;
		
		applyButton.SetCurrentIndexResolution(number);
	}
}
