using UnityEngine;

public class VD_LogicBorn : VD_Logic
{
	public VD_PhysicsMovable GetBornPhysics()
	{
		throw new System.NotImplementedException();
	}

	// The glow the Born carries as a child
	public VD_Aura GetAura()
	{
		return GetComponentInChildren<VD_Aura>();
	}

	public void Move(MoveDirection direction)
	{
		throw new System.NotImplementedException();
	}

	public void Jump()
	{
		throw new System.NotImplementedException();
	}

	public void CancelBounce()
	{
		throw new System.NotImplementedException();
	}

	public void SetGetColorState(bool value)
	{
		throw new System.NotImplementedException();
	}
}
