/*
 * Drives a VD_GraphicsDisplacementController built from the VD_PhysicsMovable and
 * VD_GraphicsComponent found in this object or its children. It resets with the logic and updates
 * after each base logic update. Sound effects are routed to the movable's object.
 */
using UnityEngine;

public class VD_LogicWithGraphicsDisplacementController : VD_Logic
{
	private VD_GraphicsDisplacementController graphicsDisplacementController;

	private GameObject fxGameObject;

	public override void Initialize()
	{
		VD_PhysicsMovable componentInChildren = base.transform.GetComponentInChildren<VD_PhysicsMovable>();
		// Needs a VD_PhysicsMovable in this object or its children; its object becomes the sound
		// source returned by GetFxGameObject.
		this.fxGameObject = componentInChildren.gameObject;
		this.graphicsDisplacementController = new VD_GraphicsDisplacementController();
		this.graphicsDisplacementController.Initialize(componentInChildren, base.transform.GetComponentInChildren<VD_GraphicsComponent>());
		base.Initialize();
	}

	public override void Reset()
	{
		this.graphicsDisplacementController.Reset();
		base.Reset();
	}

	public override void UpdateLogic()
	{
		base.UpdateLogic();
		// Runs after the base update so the displacement follows this frame's logic.
		this.graphicsDisplacementController.UpdateDisplacement();
	}

	public override GameObject GetFxGameObject()
	{
		return this.fxGameObject;
	}
}
