/*
 * A pooled sprite particle that stays hidden in Disactivated until StartParticle, then shows its
 * renderer, plays particleAnimation and optionally a creation sound. Each update it spins by
 * rotationSpeed and, while animating, moves along movingDirection at movingSpeed. It returns to
 * Disactivated when the sprite animation ends or FinishParticle is called. Going back to
 * Disactivated hides the renderer, restores the initial scale and stops a looping sound. Reset
 * also restores rotation and motion, and clears the finish request.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(VD_GraphicsSprite))]
public class VD_LogicParticle : VD_Logic
{
	public string particleAnimation;

	public float maxScale;

	public float minScale;

	/// <summary>
	/// Only stored and reported by IsPersistent; nothing in this class's state handling reads it.
	/// </summary>
	private bool persistent;

	/// <summary>
	/// Cleared only by Reset, so once set, a later StartParticle leaves PerformingAnimation again
	/// on the very next update until the particle is reset.
	/// </summary>
	protected bool finishParticle;

	protected bool isLookingRight;

	public Vector3 initScale;

	protected VD_GraphicsSprite sprite;

	/// <summary>
	/// Set by StartParticle and cleared on entering Disactivated; IsActive counts it so a
	/// just-started particle reads as active before any state update.
	/// </summary>
	protected bool startParticle;

	public Quaternion initRot;

	protected float rotationSpeed;

	protected VD_AudioComponent audioPlayedWhenCreated;

	protected Vector3 movingDirection;

	protected float movingSpeed;

	public void MakePersistent()
	{
		this.persistent = true;
	}

	public void MakeNonPersistent()
	{
		this.persistent = false;
	}

	public bool IsPersistent()
	{
		return this.persistent;
	}

	public override void Initialize()
	{
		// Captured once here; Reset and each entry into Disactivated put the transform back to
		// this scale.
		this.initScale = base.transform.localScale;
		this.audioPlayedWhenCreated = (VD_AudioComponent)base.GetComponent(typeof(VD_AudioComponent));
		this.sprite = (VD_GraphicsSprite)base.GetComponent(typeof(VD_GraphicsSprite));
		base.Initialize();
		this.initRot = base.transform.localRotation;
		// A fresh particle does not drift until SetMoving gives it a direction and speed.
		this.SetMoving(Vector3.zero, 0f);
	}

	public virtual void InitializeLevel()
	{
	}

	public virtual void EndLevel()
	{
	}

	public void SetMoving(Vector3 direction, float speed)
	{
		this.movingDirection = direction;
		this.movingSpeed = speed;
	}

	protected override LogicState UpdateState()
	{
		// Spins every update in every state, including Disactivated; rotationSpeed stays 0 unless
		// AutoRotate sets it, and Reset sets it back to 0.
		base.transform.RotateAround(new Vector3(0f, 0f, 1f), Time.deltaTime * this.rotationSpeed);
		switch (this.currentState)
		{
		case LogicState.PerformingAnimation:
			// direction is not normalized, so its length scales the speed: speed 2, direction
			// (3,0,0), deltaTime 0.5 moves the particle 3 units along x.
			base.transform.position += this.movingSpeed * this.movingDirection * Time.deltaTime;
			if (this.sprite.IsAnimationDone() || this.finishParticle)
			{
				return LogicState.Disactivated;
			}
			break;
		case LogicState.Disactivated:
			if (this.startParticle)
			{
				return LogicState.PerformingAnimation;
			}
			break;
		}
		return base.currentState;
	}

	public void SetLookingRight(bool lookingRight)
	{
		this.isLookingRight = lookingRight;
		// Re-applies the running animation with the new facing only when one is set, so a change
		// of facing takes effect at once.
		if (this.sprite.GetCurrentAnimation().CompareTo(string.Empty) != 0)
		{
			this.sprite.SetAnimation(this.sprite.GetCurrentAnimation(), this.isLookingRight);
		}
	}

	public void SetAnimation(string particleAnimation)
	{
		this.sprite.SetAnimation(particleAnimation, this.isLookingRight);
	}

	public void SetRandomFrame()
	{
		this.sprite.SetRandomFrame();
	}

	public bool IsActive()
	{
		return this.startParticle || this.currentState != LogicState.Disactivated;
	}

	public virtual void StartParticle()
	{
		this.startParticle = true;
		// Calls ChangeState directly, so the renderer, animation and sound start now rather than
		// on the next update.
		this.ChangeState(LogicState.PerformingAnimation);
	}

	public void FinishParticle()
	{
		this.finishParticle = true;
		this.ChangeState(LogicState.Disactivated);
	}

	public override void Pause()
	{
		this.sprite.Pause();
		base.Pause();
	}

	public override void Unpause()
	{
		this.sprite.Unpause();
		base.Unpause();
	}

	public override void Reset()
	{
		this.sprite.ResetToDefaultDimensions();
		base.transform.localScale = this.initScale;
		this.finishParticle = false;
		base.transform.localRotation = this.initRot;
		this.rotationSpeed = 0f;
		this.SetMoving(Vector3.zero, 0f);
		if (this.audioPlayedWhenCreated != null)
		{
			this.gameWorldManager.StopFx(this.audioPlayedWhenCreated.clipName, this.GetFxGameObject());
		}
		base.Reset();
	}

	protected void PlayAudioWhenCreated()
	{
		if (this.audioPlayedWhenCreated != null)
		{
			// Stopping first restarts the clip instead of starting a second copy over the first.
			this.gameWorldManager.StopFx(this.audioPlayedWhenCreated.clipName, this.GetFxGameObject());
			this.gameWorldManager.PlayFx(this.audioPlayedWhenCreated.clipName, this.GetFxGameObject());
		}
	}

	public void StopAudio()
	{
		if (this.audioPlayedWhenCreated != null)
		{
			this.gameWorldManager.StopFx(this.audioPlayedWhenCreated.clipName, this.GetFxGameObject());
		}
	}

	protected void StopAudioIfLoop()
	{
		// Only looping clips are cut off when the particle deactivates; one-shot clips play to
		// their end.
		if (this.audioPlayedWhenCreated != null && this.audioPlayedWhenCreated.isLoop)
		{
			this.gameWorldManager.StopFx(this.audioPlayedWhenCreated.clipName, this.GetFxGameObject());
		}
	}

	protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		case LogicState.PerformingAnimation:
			// The creation sound is skipped when FX playback is off, but the particle still shows
			// and animates.
			if (this.gameWorldManager.IsPlayFXEnabled())
			{
				this.PlayAudioWhenCreated();
			}
			base.GetComponent<Renderer>().enabled = true;
			this.sprite.StopAnimation();
			this.sprite.SetAnimation(this.particleAnimation, this.isLookingRight);
			break;
		case LogicState.Disactivated:
			this.StopAudioIfLoop();
			// Clearing startParticle here means Disactivated stays put until StartParticle is
			// called again; facing goes back to its default of right.
			this.startParticle = false;
			this.isLookingRight = true;
			base.GetComponent<Renderer>().enabled = false;
			base.transform.localScale = this.initScale;
			break;
		}
		base.ChangeState(newState);
	}

	public void AutoRotate(float rotateSpeed)
	{
		this.rotationSpeed = rotateSpeed;
	}
}
