/*
 * A particle that stays shown until FinishParticle is called. Unlike the base particle it ignores
 * the end of its sprite animation and does not move by SetMoving. It still spins by rotationSpeed.
 */
using UnityEngine;

public class VD_LogicParticleSticked : VD_LogicParticle
{
	public string walkAnimation = "Walk";

	public override void Reset()
	{
		base.Reset();
	}

	public void SetStickedDirection(Direction direction)
	{
	}

	protected override LogicState UpdateState()
	{
		base.transform.RotateAround(new Vector3(0f, 0f, 1f), Time.deltaTime * this.rotationSpeed);
		switch (base.currentState)
		{
		// There is no animation-done check here, so the particle keeps showing after a non-looping
		// animation finishes.
		case LogicState.PerformingAnimation:
			if (this.finishParticle)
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

	protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		case LogicState.PerformingAnimation:
			this.PlayAudioWhenCreated();
			base.GetComponent<Renderer>().enabled = true;
			this.sprite.SetAnimation(this.particleAnimation, this.isLookingRight);
			// startParticle is cleared on entry, so only a later StartParticle can restart it
			// after it is finished.
			this.startParticle = false;
			break;
		case LogicState.Disactivated:
			this.StopAudioIfLoop();
			this.isLookingRight = true;
			base.GetComponent<Renderer>().enabled = false;
			break;
		}
		// State fields are written directly without the base ChangeState, so the base's scale
		// restore and FX-enabled check are skipped.
		this.newState = newState;
		base.currentState = newState;
	}
}
