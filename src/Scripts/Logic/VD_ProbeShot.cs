/*
 * Tests whether a shot from fromObject, offset by transformDisplacement, would reach toObject. It
 * launches child physics bodies toward the target and watches their collisions. SetProbeParameters
 * must be called first, then UpdateProbe on each frame the probe should advance. Each such frame
 * moves one step through InitializeProbe, DoingProbeShot, CalculatingResults and
 * ResultsCalculated, then back to InitializeProbe. After the calculating step, GetProbeResult and
 * the ray positions describe the finished probe.
 */
using System;
using UnityEngine;

public class VD_ProbeShot : VD_Logic
{
	/// <summary>
	/// The VD_PhysicsMovable components on direct children, with particle spawning turned off; they
	/// act as the probe's projectiles.
	/// </summary>
	private VD_PhysicsMovable[] physicsComponents;

	private bool destroyCoconut;

	private bool isBurning;

	/// <summary>
	/// Distance every enabled body moves per update in slow mode, also added to currentDistance.
	/// </summary>
	public float incrPerFrameWhenSlow = 10f;

	public float distanceBetweenParticles = 30f;

	public float particleSize = 30f;

	public float maxDistance = 1000f;

	public float minDistanceBetweenPhysicsLaunched = 30f;

	private bool probeResult;

	private Transform fromObject;

	private VD_Physics toObject;

	/// <summary>
	/// Set by UpdateProbe and cleared by the next state update; a frame without it sends the probe
	/// to ResultsCalculated.
	/// </summary>
	private bool canUpdateProbeThisFrame;

	private Vector3 direction;

	private Vector3 transformDisplacement;

	private float currentDistance;

	private bool hasCollidedWithTarget;

	private Vector3 initialRayPosition;

	private Vector3 finalRayPosition;

	private bool disactivate;

	private int currentDrawnParticle;

	private Vector3 initShotPosition;

	private float distanceSinceLastPhysicsLaunched;

	private int currentPhysicsLaunched;

	/// <summary>
	/// Travel between body launches, worked out per probe in InitProbeShot.
	/// </summary>
	private float distanceBetweenPhysicsLaunched;

	private Vector3 lastCollisionPosition;

	private bool isSlowModeActivated;

	public void SetSlowMode(bool slowMode)
	{
		this.isSlowModeActivated = slowMode;
	}

	private void InitializePhysicsComponent()
	{
		// Counts first, then fills, so the array holds exactly the children that have the
		// component.
		int num = 0;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			VD_PhysicsMovable vD_PhysicsMovable = (VD_PhysicsMovable)base.transform.GetChild(i).GetComponent(typeof(VD_PhysicsMovable));
			if (vD_PhysicsMovable != null)
			{
				num++;
			}
		}
		this.physicsComponents = new VD_PhysicsMovable[num];
		num = 0;
		for (int j = 0; j < base.transform.childCount; j++)
		{
			VD_PhysicsMovable vD_PhysicsMovable2 = (VD_PhysicsMovable)base.transform.GetChild(j).GetComponent(typeof(VD_PhysicsMovable));
			if (vD_PhysicsMovable2 != null)
			{
				this.physicsComponents[num] = vD_PhysicsMovable2;
				this.physicsComponents[num].spawnParticles = false;
				num++;
			}
		}
	}

	public override void Initialize()
	{
		this.InitializePhysicsComponent();
		// By default the shot starts exactly at fromObject's position.
		this.SetFromTransformDisplacement(Vector3.zero);
		base.Initialize();
	}

	public Vector3 GetInitialRayPosition()
	{
		return this.initialRayPosition;
	}

	public Vector3 GetFinalRayPosition()
	{
		return this.finalRayPosition;
	}

	public Vector3 GetTargetPosition()
	{
		return this.toObject.GetCenterPosition();
	}

	public override void Reset()
	{
		this.disactivate = false;
		this.probeResult = false;
		this.canUpdateProbeThisFrame = false;
		this.currentPhysicsLaunched = 0;
		this.SetSlowMode(false);
		base.Reset();
	}

	/// <summary>
	/// Separate from Reset: it disables every body and rewinds the launch count.
	/// </summary>
	public void LateReset()
	{
		this.DisableAllPhysicComponents();
	}

	public bool GetProbeResult()
	{
		// Only meaningful in ResultsCalculated; any other state reports false.
		return base.currentState == LogicState.ResultsCalculated && this.probeResult;
	}

	private bool CheckCollisions()
	{
		for (int i = 0; i < this.physicsComponents.Length; i++)
		{
			if (this.CheckCollisions(i))
			{
				// Records the first colliding body in array order; later bodies are not checked in
				// this pass.
				this.lastCollisionPosition = this.physicsComponents[i].transform.position;
				return true;
			}
		}
		return false;
	}

	private bool CheckCollisions(int physNumber)
	{
		int num = 0;
		// Terrain hits on four sides plus object contacts on all sides are summed; any total above
		// 0 counts as a collision.
		if (this.physicsComponents[physNumber].collisionInfo.Floor.collisionWithTerrain.hasCollided)
		{
			num++;
		}
		if (this.physicsComponents[physNumber].collisionInfo.Roof.collisionWithTerrain.hasCollided)
		{
			num++;
		}
		if (this.physicsComponents[physNumber].collisionInfo.Left.collisionWithTerrain.hasCollided)
		{
			num++;
		}
		if (this.physicsComponents[physNumber].collisionInfo.Right.collisionWithTerrain.hasCollided)
		{
			num++;
		}
		num += this.physicsComponents[physNumber].collisionInfo.Right.collisionsWithObjects.Count + this.physicsComponents[physNumber].collisionInfo.Roof.collisionsWithObjects.Count + this.physicsComponents[physNumber].collisionInfo.Left.collisionsWithObjects.Count + this.physicsComponents[physNumber].collisionInfo.Floor.collisionsWithObjects.Count;
		// Sticky across calls and bodies until InitProbeShot clears it.
		this.hasCollidedWithTarget = (this.hasCollidedWithTarget || this.physicsComponents[physNumber].HasCollidedWithObject(this.toObject));
		return num > 0;
	}

	public void InitProbeShot()
	{
		// The first body leaves at the start of every probe.
		this.InitNextProbeShotPhysics();
		this.probeResult = false;
		Vector3 vector = this.fromObject.position + this.transformDisplacement;
		this.initShotPosition = new Vector3(vector.x, vector.y, 0f);
		this.distanceSinceLastPhysicsLaunched = 0f;
		this.currentDistance = 0f;
		// Spacing is distance to target over body count, but at least
		// minDistanceBetweenPhysicsLaunched: 300 units with 5 bodies gives 60; 100 units gives 20,
		// raised to 30.
		this.distanceBetweenPhysicsLaunched = Mathf.Max(this.minDistanceBetweenPhysicsLaunched, Vector3.Distance(vector, this.toObject.GetCenterPosition()) / (float)this.physicsComponents.Length);
		this.hasCollidedWithTarget = false;
	}

	private void InitNextProbeShotPhysics()
	{
		// Once every body is out, later launch requests do nothing until
		// DisableAllPhysicComponents rewinds the count.
		if (this.currentPhysicsLaunched < this.physicsComponents.Length)
		{
			this.physicsComponents[this.currentPhysicsLaunched].Enable();
			Vector3 position2 = this.fromObject.position + this.transformDisplacement;
			this.physicsComponents[this.currentPhysicsLaunched].SetPositionWithoutDetectingCollisions(position2);
			this.currentPhysicsLaunched++;
		}
	}

	private void UpdatePhysicsLaunched(float incr)
	{
		this.distanceSinceLastPhysicsLaunched += incr;
		if (this.distanceSinceLastPhysicsLaunched >= this.distanceBetweenPhysicsLaunched)
		{
			// Resets to 0 rather than subtracting, so any overshoot past the spacing is dropped.
			this.distanceSinceLastPhysicsLaunched = 0f;
			this.InitNextProbeShotPhysics();
		}
	}

	public bool DoProbeShot()
	{
		bool flag = false;
		if (this.isSlowModeActivated)
		{
			// The direction is recomputed each update from the flattened start to the target, with
			// z zeroed, and every enabled body moves by the same step.
			this.direction = this.toObject.GetCenterPosition() - this.initShotPosition;
			this.direction.z = 0f;
			this.direction.Normalize();
			Vector3 b = this.incrPerFrameWhenSlow * this.direction;
			this.UpdatePhysicsLaunched(this.incrPerFrameWhenSlow);
			this.currentDistance += this.incrPerFrameWhenSlow;
			for (int i = 0; i < this.physicsComponents.Length; i++)
			{
				if (this.physicsComponents[i].IsEnabled())
				{
					this.physicsComponents[i].transform.position += b;
				}
			}
			// With the defaults of 10 per update and 1000 max, this ends after 100 updates and
			// puts the first body on the target.
			flag = (this.currentDistance >= this.maxDistance);
			if (flag)
			{
				this.physicsComponents[0].transform.position = this.toObject.GetCenterPosition();
			}
		}
		else
		{
			// Outside slow mode the first body jumps straight to the target, and the collision
			// check decides this same update.
			this.physicsComponents[0].transform.position = this.toObject.GetCenterPosition();
		}
		// When max distance ends the probe, the short-circuit skips this check;
		// CalculateProbeResults checks once more.
		return flag || this.CheckCollisions();
	}

	private void DisableAllPhysicComponents()
	{
		for (int i = 0; i < this.physicsComponents.Length; i++)
		{
			this.physicsComponents[i].Disable();
		}
		this.currentPhysicsLaunched = 0;
	}

	private void CalculateProbeResults()
	{
		this.CheckCollisions();
		this.probeResult = this.hasCollidedWithTarget;
		this.DisableAllPhysicComponents();
		Vector3 vector = this.fromObject.position + this.transformDisplacement;
		this.initialRayPosition = vector;
		if (this.probeResult)
		{
			this.finalRayPosition = this.GetTargetPosition();
		}
		else
		{
			// On a miss the ray ends at the last recorded collision position, which may come from
			// an earlier probe.
			this.finalRayPosition = this.lastCollisionPosition;
		}
	}

	protected override LogicState UpdateState()
	{
		// Disactivate overrides everything; the flag is cleared only by Reset.
		if (this.disactivate)
		{
			return LogicState.Disactivated;
		}
		if (this.canUpdateProbeThisFrame)
		{
			this.canUpdateProbeThisFrame = false;
			switch (base.currentState)
			{
			case LogicState.InitializeProbe:
				return LogicState.DoingProbeShot;
			case LogicState.DoingProbeShot:
				if (this.DoProbeShot())
				{
					return LogicState.CalculatingResults;
				}
				break;
			case LogicState.CalculatingResults:
				return LogicState.ResultsCalculated;
			case LogicState.ResultsCalculated:
				return LogicState.InitializeProbe;
			case LogicState.Disactivated:
				this.DisableAllPhysicComponents();
				break;
			}
		}
		else
		{
			// A frame without UpdateProbe abandons a probe in progress. GetProbeResult then
			// reports probeResult as last set, which is false if InitProbeShot ran since. The next
			// UpdateProbe frame starts a new probe.
			return LogicState.ResultsCalculated;
		}
		return base.currentState;
	}

	public void UpdateProbe()
	{
		this.canUpdateProbeThisFrame = true;
	}

	public void SetProbeParameters(Transform fo, VD_Physics to)
	{
		this.fromObject = fo;
		this.toObject = to;
	}

	public void SetFromTransformDisplacement(Vector3 displacement)
	{
		this.transformDisplacement = displacement;
	}

	protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		case LogicState.InitializeProbe:
			// Entering InitializeProbe resets the probe and launches its first body.
			this.InitProbeShot();
			break;
		case LogicState.DoingProbeShot:
			break;
		case LogicState.CalculatingResults:
			this.CalculateProbeResults();
			break;
		case LogicState.ResultsCalculated:
			break;
		case LogicState.Disactivated:
			this.DisableAllPhysicComponents();
			break;
		}
		base.ChangeState(newState);
	}

	public void Disactivate()
	{
		this.disactivate = true;
	}
}
