using UnityEngine;

public class VD_PhysicsSolidMovable : VD_PhysicsMovable
{
	public void MoveToPosition(Vector3 position)
	{
		throw new System.NotImplementedException();
	}
}
