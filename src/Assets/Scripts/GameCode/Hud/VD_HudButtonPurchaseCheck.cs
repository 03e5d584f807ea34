/*
 * A HUD button whose press handling defers entirely to VD_HudButton.
 */
using UnityEngine;

public class VD_HudButtonPurchaseCheck : VD_HudButton 
{

	public VD_HudButtonPurchaseCheck() : base()
	{
	}	
	
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();			
	}
}
