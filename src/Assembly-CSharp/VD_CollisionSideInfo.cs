using UnityEngine;
using System.Collections.Generic;

public class VD_CollisionSideInfo
{
	public VD_TerrainCollision collisionWithTerrain;
	public List<VD_Collision> collisionsWithObjects = new List<VD_Collision>();

	public bool HasCollided()
	{
		throw new System.NotImplementedException();
	}
}
