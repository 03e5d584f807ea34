using UnityEngine;

// The click area of a food or bonus of Vaccumore (its child): it follows the object on the game's view, and while the
// pointer holds it the object goes with the pointer, still (not in a pause)
public class VD_HudElementDragable : VD_HudElementTextured
{
	public override void Initialize()
	{
		screenToAttach = transform.parent.gameObject;
		base.Initialize();
	}

	public override void ApplyHudElementEffects()
	{
		if (isElementActivated() && !VD_GameWorldManager.Instance.IsPaused())
		{
			// the pointer on the HUD, then in the world the game camera shows
			Vector3 pointer = new Vector3(quad.center.x + (relativeClickPosition.x - 0.5f) * quad.width, quad.center.y + (relativeClickPosition.y - 0.5f) * quad.height, 0f);
			Vector3 world = VD_GameCamera.Instance.transform.position + pointer - new Vector3(hudManager.halfHudSize.x, hudManager.halfHudSize.y, 0f);
			VD_PhysicsMovable physics = transform.parent.GetComponent<VD_PhysicsMovable>();
			physics.SetPositionWithoutDetectingCollisions(new Vector3(world.x, world.y, physics.transform.position.z));
			physics.SetVelocity(Vector3.zero);
		}
	}
}
