/*
 * Fades a background renderer's alpha in or out, but only steps the fade on frames whose deltaTime
 * fits within a wait threshold. Slower frames are counted instead, and once more than 20 have been
 * counted the threshold grows by 0.1 s. This lets a fade still finish when frames stay slow. A
 * completed fade-out hides the renderer and disables the element. Positioning runs every frame
 * regardless.
 */
using UnityEngine;

public class VD_HudBackgroundTextureMinigame : VD_HudLoading
{
	public float FadeInVelocity;

	public float FadeOutVelocity;

	/// <summary>
	/// Count of slow frames that must be exceeded before mTimeToWait is raised.
	/// </summary>
	private float mFramesToChangeTime = 20f;

	private float mCurrentFrames;

	private float mTimeToWait;

	public override void Initialize()
	{
		base.Initialize();
		this.mCurrentFrames = 0f;
		this.mTimeToWait = 0.1f;
	}

	public override void Reset()
	{
		base.Reset();
		this.mTimeToWait = 0.1f;
	}

	public override void LateUpdate()
	{
		if (this.skipThisFrame == 0)
		{
			bool flag = false;
			if (!this.hidden && this.isHiding && this.currentAlpha.a != 0f)
			{
				// Frames longer than the threshold skip the fade step and only count. For example,
				// at 0.1 a 0.15 s frame counts, and after 21 such frames the threshold becomes
				// 0.2. The count is not cleared by fast frames in between.
				if (Time.deltaTime <= this.mTimeToWait)
				{
					flag = true;
					this.currentAlpha.a = this.currentAlpha.a - this.FadeOutVelocity * Time.deltaTime;
				}
				else
				{
					this.mCurrentFrames += 1f;
				}
				if (this.currentAlpha.a <= 0f)
				{
					this.mCurrentFrames = 0f;
					this.mTimeToWait = 0.1f;
					this.currentAlpha.a = 0f;
				}
				base.GetComponent<Renderer>().material.SetColor("_Color", this.currentAlpha);
			}
			else if (!this.hidden && !this.isHiding && this.currentAlpha.a != 1f)
			{
				if (Time.deltaTime <= this.mTimeToWait)
				{
					flag = true;
					this.currentAlpha.a = this.currentAlpha.a + this.FadeInVelocity * Time.deltaTime;
				}
				else
				{
					this.mCurrentFrames += 1f;
				}
				if (this.currentAlpha.a >= 1f)
				{
					this.mCurrentFrames = 0f;
					this.mTimeToWait = 0.1f;
					this.currentAlpha.a = 1f;
				}
				base.GetComponent<Renderer>().material.SetColor("_Color", this.currentAlpha);
			}
			// Hiding needs both a fade step this frame and alpha clamped to exactly zero, so a
			// frame that only counted never hides.
			if (flag && this.currentAlpha.a == 0f)
			{
				this.hidden = true;
				base.GetComponent<Renderer>().enabled = false;
				if (base.IsEnabled())
				{
					this.Disable();
				}
			}
			if (this.mCurrentFrames > this.mFramesToChangeTime)
			{
				this.mTimeToWait += 0.1f;
				this.mCurrentFrames = 0f;
			}
		}
		else
		{
			// While skipThisFrame is positive the fade and threshold logic pause, but positioning
			// below still runs.
			this.skipThisFrame--;
		}
		if (this.isAddedToHudManager)
		{
			base.SetPosition();
			base.SetRotation();
			if (this.screenToAttach != null)
			{
				base.SetClickQuad();
			}
		}
	}
}
