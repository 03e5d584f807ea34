using UnityEngine;

// The player: walks by the touch slider (Move) or the keyboard (arrows or A/D), jumps from the floor (Jump, Space),
// stops while getting a colour (the one its aura takes goes to the palette); killed, it dies and the level goes
// back to the last checkpoint
[RequireComponent(typeof(VD_PhysicsMovable))]
public class VD_LogicBorn : VD_Logic
{
	public float walkSpeed = 120f;
	public float jumpSpeed = 430f;
	// seconds from death to the reset of the level
	public float dyingTime = 1f;

	private VD_PhysicsMovable physics;
	private VD_InputManager inputManager;
	private MoveDirection moveDirection = MoveDirection.Stop;
	private bool getColorState;
	private bool hasGotColor;
	private float dyingElapsed;

	public override void Initialize()
	{
		physics = GetComponent<VD_PhysicsMovable>();
		inputManager = VD_InputManager.Instance;
		base.Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		moveDirection = MoveDirection.Stop;
		getColorState = false;
		physics.Enable();
	}

	public VD_PhysicsMovable GetBornPhysics()
	{
		return physics;
	}

	// The glow the Born carries as a child
	public VD_Aura GetAura()
	{
		return GetComponentInChildren<VD_Aura>();
	}

	public void Move(MoveDirection direction)
	{
		moveDirection = direction;
	}

	// From the floor, or anywhere in god mode
	public void Jump()
	{
		// Blocked while dying or while getting a colour.
		if (currentState != LogicState.Die && !getColorState && (!physics.IsOnAir() || gameWorldManager.IsGodModeActivated()))
		{
			physics.SetVelocity(new Vector3(physics.GetVelocity().x, jumpSpeed, 0f));
		}
	}

	public void CancelBounce()
	{
		physics.CancelBounce();
	}

	public void SetGetColorState(bool value)
	{
		getColorState = value;
		hasGotColor = false;
	}

	/// <summary>
	/// Ignored once dying, so repeated kills never restart the dying timer.
	/// </summary>
	public override void KillIt(Dying wayToDie)
	{
		if (currentState != LogicState.Die)
		{
			ChangeState(LogicState.Die);
		}
	}

	protected override LogicState UpdateState()
	{
		// While dying nothing else runs; after dyingTime seconds the level goes back to the last
		// checkpoint.
		if (currentState == LogicState.Die)
		{
			dyingElapsed += Time.deltaTime;
			if (dyingElapsed >= dyingTime)
			{
				gameWorldManager.ResetAndReturnToLastCheckPoint(false);
			}
			return currentState;
		}
		if (physics.IsOverOutOfTerrainElapsedTime())
		{
			return LogicState.Die;
		}
		// A held key wins over the slider, and the slider counts only while the input allows
		// control.
		MoveDirection direction = inputManager.GetKeyboardMoveDirection();
		if (direction == MoveDirection.Stop && inputManager.CanControl())
		{
			direction = moveDirection;
		}
		if (getColorState)
		{
			direction = MoveDirection.Stop;
			// The colour goes to the palette once per SetGetColorState call, since that call
			// clears hasGotColor.
			if (!hasGotColor)
			{
				hasGotColor = true;
				VD_HudPalette.Instance.AddColor(GetAura().GetColor());
			}
		}
		// Only x is replaced, so falling and jumping keep their y; with walkSpeed 120, Left gives
		// -120 and Stop gives 0.
		physics.SetVelocity(new Vector3(direction == MoveDirection.Left ? -walkSpeed : direction == MoveDirection.Right ? walkSpeed : 0f, physics.GetVelocity().y, 0f));
		// Runs after the walk speed is set, so the jump keeps this frame's x.
		if (inputManager.IsJumpKeyDown())
		{
			Jump();
		}
		return direction == MoveDirection.Stop ? LogicState.Idle : LogicState.Walk;
	}

	protected override void ChangeState(LogicState newState)
	{
		if (newState == LogicState.Die)
		{
			// The timer starts here, and the body stops until Reset enables it again.
			dyingElapsed = 0f;
			physics.Disable();
		}
		base.ChangeState(newState);
	}
}
