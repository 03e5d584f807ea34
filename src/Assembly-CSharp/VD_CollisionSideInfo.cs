using UnityEngine;
using System.Collections.Generic;

// What a movable body hit on one side in its last step: the terrain's solid pixels, other bodies
public class VD_CollisionSideInfo
{
	public VD_TerrainCollision collisionWithTerrain = new VD_TerrainCollision();
	public List<VD_Collision> collisionsWithObjects = new List<VD_Collision>();

	public bool HasCollided()
	{
		return collisionWithTerrain.hasCollided || collisionsWithObjects.Count > 0;
	}

	public void Clear()
	{
		collisionWithTerrain.hasCollided = false;
		collisionWithTerrain.color = TerrainColor.Empty;
		collisionsWithObjects.Clear();
	}
}
