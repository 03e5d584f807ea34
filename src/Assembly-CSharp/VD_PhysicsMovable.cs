using UnityEngine;

public class VD_PhysicsMovable : VD_Physics
{
	public bool affectedByGravity;
	public bool spawnParticles;
	public VD_CollisionInfo collisionInfo = new VD_CollisionInfo();

	public void SetVelocity(Vector3 v)
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetLastMovement()
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetVelocityTwoFramesAgo()
	{
		throw new System.NotImplementedException();
	}

	public void SetPositionWithoutDetectingCollisions(Vector3 position)
	{
		throw new System.NotImplementedException();
	}

	public void SetIgnoreObjectsCollisions(bool b)
	{
		throw new System.NotImplementedException();
	}

	public bool HasCollidedWithObject(VD_Physics other)
	{
		throw new System.NotImplementedException();
	}

	public bool HasCollidedWithGreenFloor()
	{
		throw new System.NotImplementedException();
	}

	public bool IsBeingPushedLeft()
	{
		throw new System.NotImplementedException();
	}

	public bool IsBeingPushedRight()
	{
		throw new System.NotImplementedException();
	}

	public bool IsNotOnTerrain()
	{
		throw new System.NotImplementedException();
	}

	public bool IsOverOutOfTerrainElapsedTime()
	{
		throw new System.NotImplementedException();
	}

	public bool IsSleeping()
	{
		throw new System.NotImplementedException();
	}

	public bool IsStickedNotFloor()
	{
		throw new System.NotImplementedException();
	}
}
