using UnityEngine;

/// <summary>
/// Skips the current cut scene when this text element is released, if one existed at Reset.
/// </summary>
public class VD_HudSkipCutScene : VD_HudText {
	
	// component
	VD_CutScene	cutScene;
	
	
	public override void Reset ()
	{
		base.Reset ();
		
		cutScene = VD_CutScene.Instance;
	}
	
	public override void ApplyHudElementEffects ()
	{
		base.ApplyHudElementEffects ();
		
		if (isElementPressUpAndFingerReleased() && cutScene != null) {
			cutScene.Skip();
		}
	}
}
