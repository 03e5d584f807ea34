using UnityEngine;

// The main menu's challenge mode button: the menu backgrounds of the challenge mode fade in while it is on
public class VD_HudButtonChallengeMode : VD_HudButton
{
	public static VD_HudButtonChallengeMode Instance;

	// alpha per second
	public float fadeSpeed = 1f;

	private float currentChallengeModeAlpha;

	void Awake()
	{
		Instance = this;
	}

	public override void LateUpdate()
	{
		float direction = VD_GameWorldManager.Instance.IsChallengeModeActivated() ? 1f : -1f;
		currentChallengeModeAlpha = Mathf.Clamp01(currentChallengeModeAlpha + direction * fadeSpeed * Time.deltaTime);
		base.LateUpdate();
	}

	// 0 in the normal mode, 1 in the challenge mode, in between while it changes
	public float GetCurrentChallengeModeAlpha()
	{
		return currentChallengeModeAlpha;
	}
}
