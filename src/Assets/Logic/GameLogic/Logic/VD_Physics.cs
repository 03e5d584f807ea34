using System.Collections.Generic;
using UnityEngine;

// A body for VD_PhysicsManager: a box of width x height centred on the object, in a collision layer. Its terrain
// and pixel are the ones under the middle of its bottom. A plain VD_Physics does not move by itself: movable bodies
// stop against it (and it gets "ApplyObjectEffect"); it ignores bodies of the layers in doNotCollisionWith.
public class VD_Physics : MonoBehaviour
{
	public float width = 32f;
	public float height = 32f;
	public CollisionLayer collisionLayer;
	public List<CollisionLayer> doNotCollisionWith = new List<CollisionLayer>();
	public bool canActivateTriggers;

	protected bool isEnabled = true;
	protected bool onAir;
	protected VD_Terrain currentTerrain;
	protected Vector2 currentTerrainPixel;
	// the checkpoint's place, at first where the level puts the body
	private Vector3 savedPosition;

	void Awake()
	{
		SaveState();
	}

	public void Enable()
	{
		isEnabled = true;
	}

	public void Disable()
	{
		isEnabled = false;
	}

	public bool IsEnabled()
	{
		return isEnabled;
	}

	public bool IsOnAir()
	{
		return onAir;
	}

	public Vector3 GetCenterPosition()
	{
		return transform.position;
	}

	public float GetWidth()
	{
		return width;
	}

	public float GetHeight()
	{
		return height;
	}

	public VD_Terrain GetCurrentTerrain()
	{
		return currentTerrain;
	}

	public Vector2 GetCurrentTerrainPixel()
	{
		return currentTerrainPixel;
	}

	// Whether the two bodies meet: neither ignores the other's layer
	public bool CollidesWith(VD_Physics other)
	{
		// Also false for itself and for a disabled other; this body's own isEnabled is not
		// checked.
		return other != this && other.isEnabled && !doNotCollisionWith.Contains(other.collisionLayer) && !other.doNotCollisionWith.Contains(collisionLayer);
	}

	// Whether the body's box, centred at a position, overlaps another's
	public bool Overlaps(Vector3 center, VD_Physics other)
	{
		Vector3 o = other.GetCenterPosition();
		// Strict comparisons, so boxes that only touch do not overlap: two 32-wide boxes 32 apart
		// do not.
		return Mathf.Abs(center.x - o.x) < (width + other.width) * 0.5f && Mathf.Abs(center.y - o.y) < (height + other.height) * 0.5f;
	}

	// The terrain and pixel under the middle of the bottom
	public void UpdateCurrentTerrain()
	{
		Vector3 bottom = GetCenterPosition() - new Vector3(0f, height * 0.5f, 0f);
		currentTerrain = VD_PhysicsManager.Instance.CalculateCurrentTerrain(bottom, this, ref currentTerrainPixel);
	}

	public virtual void SaveState()
	{
		// Saved and restored as localPosition, relative to the parent.
		savedPosition = transform.localPosition;
	}

	// Back to the checkpoint
	public virtual void Reset()
	{
		transform.localPosition = savedPosition;
		isEnabled = true;
		// Done after moving back, so the terrain is the one under the restored position.
		UpdateCurrentTerrain();
	}
}
