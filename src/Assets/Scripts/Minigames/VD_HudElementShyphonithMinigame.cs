using UnityEngine;

// The click area of a launched element of Shyphonith (its child): it follows the element on the game's view,
// and a press on it shoots the element (not in a pause)
public class VD_HudElementShyphonithMinigame : VD_HudElementTextured
{
	public override void Initialize()
	{
		screenToAttach = transform.parent.gameObject;
		base.Initialize();
	}

	public override void ApplyHudElementEffects()
	{
		if (isElementPressDown() && !VD_GameWorldManager.Instance.IsPaused())
		{
			transform.parent.GetComponent<VD_LogicElementsShyphonith>().Crash(true, true);
		}
	}
}
