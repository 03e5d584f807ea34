using UnityEngine;

// A body that moves by its velocity and gravity, a quarter unit at a time, stopped by the terrain's solid pixels
// (every colour but Empty) and by the other movable bodies, which it pushes aside when they can move. It walks up
// small steps; a green floor bounces it. It keeps what it hit on each side in its last step.
public class VD_PhysicsMovable : VD_Physics
{
	public bool affectedByGravity = true;
	public bool spawnParticles;
	public VD_CollisionInfo collisionInfo = new VD_CollisionInfo();
	public float gravity = 1200f;
	public float maxFallSpeed = 700f;
	public float bounceSpeed = 520f;
	public float stepHeight = 6f;
	// seconds off every terrain before the body counts as lost
	public float outOfTerrainTime = 0.5f;
	// steps without moving before the body sleeps
	public int stepsToSleep = 10;

	protected Vector3 velocity;
	private Vector3 lastVelocity;
	private Vector3 velocityTwoFramesAgo;
	private Vector3 lastMovement;
	private bool ignoreObjectsCollisions;
	private bool cancelBounce;
	private int pushedLeftFrame = -1;
	private int pushedRightFrame = -1;
	private float outOfTerrainElapsed;
	private int stillSteps;

	public void SetVelocity(Vector3 v)
	{
		velocity = v;
	}

	public Vector3 GetVelocity()
	{
		return velocity;
	}

	public Vector3 GetLastMovement()
	{
		return lastMovement;
	}

	public Vector3 GetVelocityTwoFramesAgo()
	{
		return velocityTwoFramesAgo;
	}

	public void SetPositionWithoutDetectingCollisions(Vector3 position)
	{
		transform.position = position;
	}

	public void SetIgnoreObjectsCollisions(bool b)
	{
		ignoreObjectsCollisions = b;
	}

	public bool HasCollidedWithObject(VD_Physics other)
	{
		foreach (VD_CollisionSideInfo side in new[] { collisionInfo.Floor, collisionInfo.Roof, collisionInfo.Left, collisionInfo.Right })
		{
			if (side.collisionsWithObjects.Exists(c => c.otherObject == other))
			{
				return true;
			}
		}
		return false;
	}

	public bool HasCollidedWithGreenFloor()
	{
		return collisionInfo.Floor.collisionWithTerrain.color == TerrainColor.Green;
	}

	// Pushed towards the left (right) by another body this frame
	public bool IsBeingPushedLeft()
	{
		return pushedLeftFrame == Time.frameCount;
	}

	public bool IsBeingPushedRight()
	{
		return pushedRightFrame == Time.frameCount;
	}

	public bool IsNotOnTerrain()
	{
		return currentTerrain == null;
	}

	public bool IsOverOutOfTerrainElapsedTime()
	{
		return outOfTerrainElapsed >= outOfTerrainTime;
	}

	public bool IsSleeping()
	{
		return stillSteps >= stepsToSleep;
	}

	// Stuck to brown paint on a wall or the roof, not standing
	public bool IsStickedNotFloor()
	{
		return !collisionInfo.Floor.HasCollided() && (collisionInfo.Left.collisionWithTerrain.color == TerrainColor.Brown
			|| collisionInfo.Right.collisionWithTerrain.color == TerrainColor.Brown || collisionInfo.Roof.collisionWithTerrain.color == TerrainColor.Brown);
	}

	// The next landing on a green floor does not bounce
	public void CancelBounce()
	{
		cancelBounce = true;
	}

	// One step of dt seconds, from VD_PhysicsManager
	public void Step(float dt)
	{
		velocityTwoFramesAgo = lastVelocity;
		lastVelocity = velocity;
		collisionInfo.Floor.Clear();
		collisionInfo.Roof.Clear();
		collisionInfo.Left.Clear();
		collisionInfo.Right.Clear();
		Vector3 start = transform.position;
		if (affectedByGravity)
		{
			velocity.y = Mathf.Max(velocity.y - gravity * dt, -maxFallSpeed);
		}
		Move(velocity.x * dt, true);
		Move(velocity.y * dt, false);
		lastMovement = transform.position - start;
		// the floor's colour is the one under the middle of the bottom, when there is ground there
		TerrainColor floor = VD_PhysicsManager.Instance.GetTerrainColor(GetCenterPosition() - new Vector3(0f, height * 0.5f + 0.5f, 0f));
		if (collisionInfo.Floor.collisionWithTerrain.hasCollided && floor != TerrainColor.Empty)
		{
			collisionInfo.Floor.collisionWithTerrain.color = floor;
		}
		if (collisionInfo.Floor.HasCollided() && velocity.y < 0f)
		{
			velocity.y = HasCollidedWithGreenFloor() && !cancelBounce ? bounceSpeed : 0f;
		}
		else if (collisionInfo.Roof.HasCollided() && velocity.y > 0f)
		{
			velocity.y = 0f;
		}
		cancelBounce = false;
		onAir = !collisionInfo.Floor.HasCollided();
		UpdateCurrentTerrain();
		outOfTerrainElapsed = currentTerrain == null ? outOfTerrainElapsed + dt : 0f;
		stillSteps = lastMovement.magnitude < 0.01f ? stillSteps + 1 : 0;
	}

	// Moves along x (or y) until something stops it, recorded on that side; true when it went all the way
	public bool Move(float amount, bool horizontal)
	{
		VD_CollisionSideInfo side = horizontal ? (amount < 0f ? collisionInfo.Left : collisionInfo.Right) : (amount < 0f ? collisionInfo.Floor : collisionInfo.Roof);
		while (amount != 0f)
		{
			float d = Mathf.Clamp(amount, -0.25f, 0.25f);
			Vector3 to = transform.position + (horizontal ? Vector3.right : Vector3.up) * d;
			TerrainColor color;
			if (VD_PhysicsManager.Instance.IsTerrainSolid(to, width, height, out color))
			{
				if (horizontal && !onAir && StepUp(to))
				{
					amount -= d;
					continue;
				}
				side.collisionWithTerrain.hasCollided = true;
				side.collisionWithTerrain.color = color;
				return false;
			}
			VD_PhysicsMovable other = BodyAt(to);
			if (other != null)
			{
				if (horizontal && other.Push(d))
				{
					continue;
				}
				VD_Collision collision = new VD_Collision();
				collision.otherObject = other;
				collision.direction = horizontal ? (d < 0f ? Direction.Left : Direction.Right) : (d < 0f ? Direction.Down : Direction.Up);
				side.collisionsWithObjects.Add(collision);
				return false;
			}
			transform.position = to;
			amount -= d;
		}
		return true;
	}

	// Walks up a step as high as stepHeight
	bool StepUp(Vector3 to)
	{
		TerrainColor color;
		for (float up = 0.25f; up <= stepHeight; up += 0.25f)
		{
			Vector3 raised = to + Vector3.up * up;
			if (!VD_PhysicsManager.Instance.IsTerrainSolid(raised, width, height, out color) && BodyAt(raised) == null)
			{
				transform.position = raised;
				return true;
			}
		}
		return false;
	}

	// The first movable body in the way at a position (bodies already overlapping it do not stop it)
	VD_PhysicsMovable BodyAt(Vector3 position)
	{
		if (ignoreObjectsCollisions)
		{
			return null;
		}
		foreach (VD_Physics body in VD_PhysicsManager.Instance.GetBodies())
		{
			VD_PhysicsMovable other = body as VD_PhysicsMovable;
			if (other != null && !other.ignoreObjectsCollisions && CollidesWith(other) && Overlaps(position, other) && !Overlaps(transform.position, other))
			{
				return other;
			}
		}
		return null;
	}

	// Pushed sideways by another body; a solid body does not give way
	protected virtual bool Push(float amount)
	{
		if (amount < 0f)
		{
			pushedLeftFrame = Time.frameCount;
		}
		else
		{
			pushedRightFrame = Time.frameCount;
		}
		Vector3 start = transform.position;
		bool moved = Move(amount, true);
		lastMovement += transform.position - start;
		return moved;
	}

	public override void Reset()
	{
		base.Reset();
		velocity = lastVelocity = velocityTwoFramesAgo = lastMovement = Vector3.zero;
		outOfTerrainElapsed = 0f;
		stillSteps = 0;
		onAir = true;
	}
}
