/*
 * Checkpoint button that fades the alpha of its first material. Show starts a fade-in, Hide starts
 * a fade-out, and ForceHide zeroes alpha and hides at once. Pressing speeds up the fade-in.
 * startAnimation is true only on a frame where the finger is released on the button while it is
 * not hiding.
 */
using UnityEngine;

public class VD_HudButtonCheckpoint : VD_HudButton
{
	public bool startAnimation;

	public float apparitionSpeed = 1f;

	public float apparitionSpeedWhenPressed = 5f;

	public float disapparitionSpeed = 5f;

	private Color currentAlpha;

	protected float currentApparitionSpeed;

	private bool isHiding;

	public override void Initialize()
	{
		base.Initialize();
		this.currentAlpha = new Color(1f, 1f, 1f, 0f);
	}

	public override void Reset()
	{
		base.Reset();
		// Fade-in speed is reset here; with apparitionSpeed 1 a full fade-in takes 1 s, and
		// pressed (5) takes 0.2 s.
		this.currentApparitionSpeed = this.apparitionSpeed;
		this.ForceHide();
		this.startAnimation = false;
		this.Disable();
	}

	public override void ApplyHudElementEffects()
	{
		this.startAnimation = (base.isElementPressUpAndFingerReleased() && !this.isHiding);
		// A hiding button never shows the touched mesh.
		if (base.isElementActivated() && !this.isHiding)
		{
			this.SetTouched(true);
		}
		else
		{
			this.SetTouched(false);
		}
		if (base.isElementPressDown())
		{
			this.currentApparitionSpeed = this.apparitionSpeedWhenPressed;
		}
		else if (base.isElementPressUp())
		{
			// After release, further fade-in uses disapparitionSpeed.
			this.currentApparitionSpeed = this.disapparitionSpeed;
		}
	}

	public override void Show()
	{
		this.Enable();
		this.isHiding = false;
		this.hidden = false;
		base.GetComponent<Renderer>().enabled = true;
	}

	public override void Hide()
	{
		this.isHiding = true;
	}

	public override void ForceHide()
	{
		this.hidden = true;
		base.GetComponent<Renderer>().enabled = false;
		this.currentAlpha.a = 0f;
		base.GetComponent<Renderer>().materials[0].SetColor("_Color", this.currentAlpha);
	}

	public override void LateUpdate()
	{
		if (!this.hidden && this.isHiding && this.currentAlpha.a != 0f)
		{
			this.currentAlpha.a = this.currentAlpha.a - this.disapparitionSpeed * Time.deltaTime;
			// A fade-out that overshoots zero also disables the element.
			if (this.currentAlpha.a < 0f)
			{
				this.currentAlpha.a = 0f;
				this.Disable();
			}
			base.GetComponent<Renderer>().materials[0].SetColor("_Color", this.currentAlpha);
		}
		else if (!this.hidden && !this.isHiding && this.currentAlpha.a != 1f)
		{
			this.currentAlpha.a = this.currentAlpha.a + this.currentApparitionSpeed * Time.deltaTime;
			if (this.currentAlpha.a > 1f)
			{
				this.currentAlpha.a = 1f;
			}
			base.GetComponent<Renderer>().materials[0].SetColor("_Color", this.currentAlpha);
		}
		// The fade-in step above runs first, so a just-shown button at alpha 0 gains alpha before
		// this check, given a nonzero deltaTime.
		if (this.currentAlpha.a == 0f)
		{
			this.hidden = true;
			base.GetComponent<Renderer>().enabled = false;
		}
		base.LateUpdate();
	}

	public bool IsOpaque()
	{
		return !this.hidden && this.currentAlpha.a == 1f;
	}
}
