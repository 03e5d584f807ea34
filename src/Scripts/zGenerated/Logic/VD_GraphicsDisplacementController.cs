using UnityEngine;

public class VD_GraphicsDisplacementController
{
	public void Initialize(VD_PhysicsMovable physics, VD_GraphicsComponent graphics)
	{
		throw new System.NotImplementedException();
	}

	public void Reset()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateDisplacement()
	{
		throw new System.NotImplementedException();
	}
}
