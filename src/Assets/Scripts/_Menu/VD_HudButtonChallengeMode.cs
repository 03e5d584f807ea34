using UnityEngine;

public class VD_HudButtonChallengeMode : VD_HudButton
{
	public static VD_HudButtonChallengeMode Instance;

	void Awake()
	{
		Instance = this;
	}

	public float GetCurrentChallengeModeAlpha()
	{
		throw new System.NotImplementedException();
	}
}
