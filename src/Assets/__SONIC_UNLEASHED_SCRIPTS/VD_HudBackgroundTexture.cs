using UnityEngine;

public class VD_HudBackgroundTexture : VD_HudElementTextured
{
	public void ForceShow()
	{
		throw new System.NotImplementedException();
	}
}
