using UnityEngine;

public class VD_HudColorBarCounter : VD_HudElement
{
	public static VD_HudColorBarCounter Instance;

	void Awake()
	{
		Instance = this;
	}
}
