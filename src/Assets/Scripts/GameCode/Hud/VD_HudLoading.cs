using UnityEngine;

// The full-screen fade of the game (loading screen, flashes): it adds itself to the HUD to show
// and leaves it once faded out; while shown it can keep the HUD from taking input.
public class VD_HudLoading : VD_HudBackgroundTexture
{
	public static VD_HudLoading Instance;

	private bool disabledInput;

	// the game's loading screen, not a flash made from it (VD_HudBackgroundTextureMinigame)
	void Awake()
	{
		// Subclasses share this code but do not replace Instance.
		if (GetType() == typeof(VD_HudLoading))
		{
			Instance = this;
		}
	}

	public void SetColor(LoadingColor color)
	{
		// Only the tint changes; the alpha, and so the fade, is kept.
		float alpha = currentAlpha.a;
		switch (color)
		{
		case LoadingColor.Red: currentAlpha = new Color(1f, 0f, 0f, alpha); break;
		case LoadingColor.White: currentAlpha = new Color(1f, 1f, 1f, alpha); break;
		default: currentAlpha = new Color(0f, 0f, 0f, alpha); break;
		}
		ApplyAlpha();
	}

	// fade: fade in from the current alpha, else opaque at once; disableInput: the HUD takes no input until hidden
	public void Show(bool fade, bool disableInput)
	{
		if (!isAddedToHudManager)
		{
			hudManager.AddHudElement(name);
		}
		Show();
		skipThisFrame = 1;
		if (!fade)
		{
			ForceShow();
		}
		if (disableInput)
		{
			// Remembered so that only a Show that disabled input enables it again at fade-out.
			disabledInput = true;
			inputManager.SetInputEnabled(false);
		}
	}

	protected override void OnFadedOut()
	{
		base.OnFadedOut();
		if (disabledInput)
		{
			disabledInput = false;
			inputManager.SetInputEnabled(true);
		}
		// Leaves the HUD once faded out; the next Show adds it back.
		hudManager.RemoveHudElement(name);
	}
}
