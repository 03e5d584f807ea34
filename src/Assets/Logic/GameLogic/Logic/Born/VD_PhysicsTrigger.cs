using UnityEngine;
using System.Collections.Generic;

// A box that bodies go through: VD_PhysicsManager keeps the bodies inside it and sends its object
// PhysicsTriggerEnter / PhysicsTriggerStay / PhysicsTriggerExit (VD_Physics)
public class VD_PhysicsTrigger : VD_Physics
{
	public List<VD_Physics> insideTriggerObjects = new List<VD_Physics>();

	public void MoveToPosition(Vector3 position)
	{
		transform.position = position;
	}

	// Which bodies are inside now: the ones that came in, stayed and went out are told
	public void UpdateInsideObjects(List<VD_Physics> bodies)
	{
		// Walks a copy, so removing during the loop is allowed; a destroyed body, a disabled
		// trigger, a filtered body or one no longer overlapping is removed and told its exit.
		foreach (VD_Physics body in insideTriggerObjects.ToArray())
		{
			if (body == null || !isEnabled || !CollidesWith(body) || !Overlaps(GetCenterPosition(), body))
			{
				insideTriggerObjects.Remove(body);
				SendMessage("PhysicsTriggerExit", body, SendMessageOptions.DontRequireReceiver);
			}
		}
		foreach (VD_Physics body in bodies)
		{
			// Other triggers are never tracked; a body seen first gets PhysicsTriggerEnter and
			// afterwards PhysicsTriggerStay every call.
			if (isEnabled && !(body is VD_PhysicsTrigger) && CollidesWith(body) && Overlaps(GetCenterPosition(), body))
			{
				bool entered = !insideTriggerObjects.Contains(body);
				if (entered)
				{
					insideTriggerObjects.Add(body);
				}
				SendMessage(entered ? "PhysicsTriggerEnter" : "PhysicsTriggerStay", body, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public override void Reset()
	{
		base.Reset();
		insideTriggerObjects.Clear();
	}
}
