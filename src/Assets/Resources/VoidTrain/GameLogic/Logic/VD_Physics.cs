using System.Collections.Generic;
using UnityEngine;

public class VD_Physics : MonoBehaviour
{
	public List<CollisionLayer> doNotCollisionWith;
	public bool canActivateTriggers;

	public void Enable()
	{
		throw new System.NotImplementedException();
	}

	public void Disable()
	{
		throw new System.NotImplementedException();
	}

	public bool IsEnabled()
	{
		throw new System.NotImplementedException();
	}

	public bool IsOnAir()
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetCenterPosition()
	{
		throw new System.NotImplementedException();
	}

	public float GetWidth()
	{
		throw new System.NotImplementedException();
	}

	public float GetHeight()
	{
		throw new System.NotImplementedException();
	}

	public VD_Terrain GetCurrentTerrain()
	{
		throw new System.NotImplementedException();
	}

	public Vector2 GetCurrentTerrainPixel()
	{
		throw new System.NotImplementedException();
	}
}
