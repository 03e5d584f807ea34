using UnityEngine;

public class VD_HudArtGalleryPageSelector : VD_HudElement
{
	public int mPage;

	public void Activate()
	{
		throw new System.NotImplementedException();
	}

	public void Disactivate()
	{
		throw new System.NotImplementedException();
	}
}
