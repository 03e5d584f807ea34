using UnityEngine;

public class VD_HudButtonDeleteProfile : VD_HudButton
{
	public static VD_HudButtonDeleteProfile Instance;

	void Awake()
	{
		Instance = this;
	}

	public bool IsDeleteModeActivated()
	{
		throw new System.NotImplementedException();
	}
}
