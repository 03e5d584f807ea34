using UnityEngine;

// The profile screen's delete toggle: while on, a profile slot pressed asks to be deleted;
// pressed again in the delete confirmation, it deletes that slot
public class VD_HudButtonDeleteProfile : VD_HudButton
{
	public static VD_HudButtonDeleteProfile Instance;

	private bool deleteMode;

	void Awake()
	{
		Instance = this;
	}

	public bool IsDeleteModeActivated()
	{
		return deleteMode;
	}

	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		// Leaving the HUD always ends delete mode, so the screen opens with it off.
		deleteMode = false;
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		if (isElementPressUpAndFingerReleased())
		{
			// In the confirmation the same button confirms instead of toggling, and leaves delete
			// mode.
			if (VD_MenuManager.Instance.GetGameState() == GameState.DeleteProfileConfirmation)
			{
				deleteMode = false;
				VD_MenuManager.Instance.ConfirmDeleteProfile();
			}
			else
			{
				deleteMode = !deleteMode;
			}
		}
	}
}
