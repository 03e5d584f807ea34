/*
 * A fire-like particle that runs in three phases: animationStart once, then particleAnimation from
 * a random frame, then animationEnd once, and finally hides. The looping middle phase lasts until
 * FinishParticlePerformingAnimation is called. FinishParticle jumps straight to Disactivated from
 * any phase. ChangeState is fully replaced and writes the state fields itself.
 */
using UnityEngine;

public class VD_LogicParticleFire : VD_LogicParticle
{
	public string animationStart = "Start";

	public string animationEnd = "End";

	/// <summary>
	/// Request to leave the looping phase; it is consumed on entering PerformingAnimationEnd.
	/// </summary>
	private bool finishParticlePerformingAnimation;

	public override void Reset()
	{
		base.Reset();
		this.finishParticlePerformingAnimation = false;
	}

	public void FinishParticlePerformingAnimation()
	{
		this.finishParticlePerformingAnimation = true;
	}

	public override void StartParticle()
	{
		this.startParticle = true;
		// Starts with the intro phase instead of the base class's PerformingAnimation.
		this.ChangeState(LogicState.PerformingAnimationStart);
	}

	protected override LogicState UpdateState()
	{
		base.transform.RotateAround(new Vector3(0f, 0f, 1f), Time.deltaTime * this.rotationSpeed);
		switch (base.currentState)
		{
		case LogicState.PerformingAnimationStart:
			if (this.finishParticle)
			{
				return LogicState.Disactivated;
			}
			if (this.sprite.IsAnimationDone())
			{
				return LogicState.PerformingAnimation;
			}
			break;
		case LogicState.PerformingAnimation:
			if (this.finishParticle)
			{
				return LogicState.Disactivated;
			}
			if (this.finishParticlePerformingAnimation)
			{
				return LogicState.PerformingAnimationEnd;
			}
			break;
		case LogicState.PerformingAnimationEnd:
			// A StartParticle during the end phase restarts from the intro animation instead of
			// letting the particle fade out.
			if (this.startParticle)
			{
				return LogicState.PerformingAnimationStart;
			}
			if (this.sprite.IsAnimationDone() || this.finishParticle)
			{
				return LogicState.Disactivated;
			}
			break;
		case LogicState.Disactivated:
			if (this.startParticle)
			{
				return LogicState.PerformingAnimationStart;
			}
			break;
		}
		return base.currentState;
	}

	protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		case LogicState.PerformingAnimationStart:
			this.PlayAudioWhenCreated();
			base.GetComponent<Renderer>().enabled = true;
			this.sprite.SetAnimation(this.animationStart, this.isLookingRight);
			// startParticle is cleared when the intro begins, so a later StartParticle is seen as
			// a new restart request.
			this.startParticle = false;
			break;
		case LogicState.PerformingAnimation:
			base.GetComponent<Renderer>().enabled = true;
			this.sprite.SetAnimation(this.particleAnimation, this.isLookingRight);
			// A random frame keeps several fire particles from flickering in step.
			this.sprite.SetRandomFrame();
			break;
		case LogicState.PerformingAnimationEnd:
			this.finishParticlePerformingAnimation = false;
			base.GetComponent<Renderer>().enabled = true;
			this.sprite.SetAnimation(this.animationEnd, this.isLookingRight);
			break;
		case LogicState.Disactivated:
			this.StopAudioIfLoop();
			this.isLookingRight = true;
			base.GetComponent<Renderer>().enabled = false;
			break;
		}
		// Does not call the base ChangeState, so the base's scale restore and FX-enabled check do
		// not run for this particle.
		this.newState = newState;
		base.currentState = newState;
	}
}
