using UnityEngine;

// A HUD quad that fades in (Show) and out (Hide) through the alpha of its material colour
public class VD_HudBackgroundTexture : VD_HudElementTextured
{
	// alpha per second
	public float fadeSpeed = 3f;

	protected Color currentAlpha = new Color(0f, 0f, 0f, 0f);
	protected bool isHiding;
	protected int skipThisFrame;

	public override void Reset()
	{
		base.Reset();
		isHiding = false;
		skipThisFrame = 0;
		ForceHide();
	}

	// Fades in from the current alpha
	public override void Show()
	{
		Enable();
		// Show keeps the current alpha. LateUpdate raises it from there.
		hidden = false;
		isHiding = false;
		GetComponent<Renderer>().enabled = true;
		ApplyAlpha();
	}

	// Fades out
	public override void Hide()
	{
		isHiding = true;
	}

	public override void ForceHide()
	{
		hidden = true;
		currentAlpha.a = 0f;
		GetComponent<Renderer>().enabled = false;
		ApplyAlpha();
	}

	// Opaque at once
	public void ForceShow()
	{
		Show();
		currentAlpha.a = 1f;
		ApplyAlpha();
	}

	public bool IsOpaque()
	{
		// The exact 1 is reachable because the fade-in clamps with Mathf.Min.
		return !hidden && currentAlpha.a == 1f;
	}

	protected void ApplyAlpha()
	{
		GetComponent<Renderer>().material.SetColor("_Color", currentAlpha);
	}

	public override void LateUpdate()
	{
		// Each positive count holds the fade still for one frame.
		if (skipThisFrame > 0)
		{
			skipThisFrame--;
		}
		else if (!hidden && isHiding)
		{
			// With fadeSpeed 3, a full fade out takes about a third of a second. The clamp makes
			// the exact zero check below reachable.
			currentAlpha.a = Mathf.Max(0f, currentAlpha.a - fadeSpeed * Time.deltaTime);
			ApplyAlpha();
			if (currentAlpha.a == 0f)
			{
				OnFadedOut();
			}
		}
		else if (!hidden && currentAlpha.a != 1f)
		{
			currentAlpha.a = Mathf.Min(1f, currentAlpha.a + fadeSpeed * Time.deltaTime);
			ApplyAlpha();
		}
		base.LateUpdate();
	}

	protected virtual void OnFadedOut()
	{
		hidden = true;
		GetComponent<Renderer>().enabled = false;
		Disable();
	}
}
