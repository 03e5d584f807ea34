using UnityEngine;

public class RateApp
{
	public void Initialize(VD_GameWorldManager gwm, VD_ProfileManager pm)
	{
		throw new System.NotImplementedException();
	}

	public void ForceRateApp()
	{
		throw new System.NotImplementedException();
	}
}
