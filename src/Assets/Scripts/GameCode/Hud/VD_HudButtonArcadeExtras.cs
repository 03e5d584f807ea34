using UnityEngine;

public class VD_HudButtonArcadeExtras : VD_HudButton
{
	public static VD_HudButtonArcadeExtras Instance;

	void Awake()
	{
		Instance = this;
	}

	public void SetArcadeGame(string arcadeName)
	{
		throw new System.NotImplementedException();
	}
}
