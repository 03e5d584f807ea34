using UnityEngine;

// A movable body that other bodies cannot push aside; it is moved to its places
public class VD_PhysicsSolidMovable : VD_PhysicsMovable
{
	public void MoveToPosition(Vector3 position)
	{
		SetPositionWithoutDetectingCollisions(position);
	}

	/// <summary>
	/// Refuses every push, whatever the amount.
	/// </summary>
	protected override bool Push(float amount)
	{
		return false;
	}
}
