using UnityEngine;

// Keeps a logic object's graphics where its physics body is, as they were placed in the level
public class VD_GraphicsDisplacementController
{
	private VD_PhysicsMovable physics;
	private VD_GraphicsComponent graphics;
	private Vector3 offset;

	public void Initialize(VD_PhysicsMovable physics, VD_GraphicsComponent graphics)
	{
		this.physics = physics;
		this.graphics = graphics;
		// The offset is fixed here. Every update puts the graphics back at it, overriding any
		// other move of the graphics.
		offset = graphics.transform.position - physics.transform.position;
	}

	public void Reset()
	{
		UpdateDisplacement();
	}

	public void UpdateDisplacement()
	{
		graphics.transform.position = physics.transform.position + offset;
	}
}
