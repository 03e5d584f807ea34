/*
 * Steps a sprite through its animations on request, for checking sprites. SetNextAnimation sets a
 * flag; the next update moves Idle to Activated, which advances the sprite and clears the flag.
 * The update after that returns to Idle. Pause and Unpause are forwarded to the sprite as well as
 * the base logic.
 */
using UnityEngine;

[RequireComponent(typeof(VD_GraphicsSprite))]
public class VD_LogicSpriteTesting : VD_Logic
{
	private VD_GraphicsSprite sprite;

	private bool setNextAnimation;

	public override void Initialize()
	{
		this.sprite = (VD_GraphicsSprite)base.GetComponent(typeof(VD_GraphicsSprite));
		base.Initialize();
	}

	protected override LogicState UpdateState()
	{
		switch (base.currentState)
		{
		case LogicState.Activated:
			// Activated lasts one update, so each request advances the sprite exactly once.
			return LogicState.Idle;
		case LogicState.Idle:
			if (this.setNextAnimation)
			{
				return LogicState.Activated;
			}
			break;
		}
		return base.currentState;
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

	protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		case LogicState.Activated:
			this.sprite.SetNextAnimation();
			// Cleared here so the Idle state does not trigger another advance.
			this.setNextAnimation = false;
			break;
		case LogicState.Idle:
			break;
		}
		base.ChangeState(newState);
	}

	public void SetNextAnimation()
	{
		this.setNextAnimation = true;
	}
}
