using UnityEngine;

// One page's mark in the art gallery's page indicator: lit (on the HUD) while its page is shown
public class VD_HudArtGalleryPageSelector : VD_HudElement
{
	public int mPage;

	public void Activate()
	{
		// The HUD manager is given the GameObject's name, not this component.
		VD_HudManager.Instance.AddHudElement(name);
	}

	public void Disactivate()
	{
		VD_HudManager.Instance.RemoveHudElement(name);
	}
}
