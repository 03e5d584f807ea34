using UnityEngine;
using System.Collections.Generic;

public class VD_PhysicsTrigger : VD_Physics
{
	public List<VD_Physics> insideTriggerObjects = new List<VD_Physics>();

	public void MoveToPosition(Vector3 position)
	{
		throw new System.NotImplementedException();
	}
}
