using UnityEngine;

// An arm of the Custodiss: on the alert it can strike; while it strikes, what stands in its trigger (on its side) is
// smashed
[RequireComponent(typeof(VD_GraphicsSpriteWithMultipleAtlas))]
[RequireComponent(typeof(VD_PhysicsTrigger))]
public class VD_LogicCustodissArmCustodiss : VD_Logic
{
	private VD_GraphicsSpriteWithMultipleAtlas sprite;
	private VD_PhysicsTrigger attackTrigger;

	public override void Initialize()
	{
		sprite = GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
		attackTrigger = GetComponent<VD_PhysicsTrigger>();
		base.Initialize();
	}

	// back in its first state, in that state's pose
	public override void Reset()
	{
		base.Reset();
		ChangeState(currentState);
	}

	public void Attack()
	{
		if (currentState == LogicState.Alert)
		{
			ChangeState(LogicState.Attack);
		}
	}

	// The head back on the alert puts the arms on it too (or off it)
	public void SetAlert(bool alert)
	{
		if (currentState != LogicState.Attack)
		{
			ChangeState(alert ? LogicState.Alert : LogicState.Idle);
		}
	}

	protected override LogicState UpdateState()
	{
		if (currentState == LogicState.Attack && sprite.IsAnimationDone())
		{
			return LogicState.Alert;
		}
		return currentState;
	}

	protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		case LogicState.Attack:
			sprite.SetAnimation("Attack");
			gameWorldManager.PlayFx("Piston", GetFxGameObject());
			attackTrigger.Enable();
			break;
		default:
			sprite.SetAnimation(newState == LogicState.Alert ? "Alert" : "Idle");
			attackTrigger.Disable();
			break;
		}
		base.ChangeState(newState);
	}

	void PhysicsTriggerStay(VD_Physics col)
	{
		if (!col.IsOnAir())
		{
			col.SendMessageUpwards("KillIt", Dying.Smashed, SendMessageOptions.DontRequireReceiver);
		}
	}
}
