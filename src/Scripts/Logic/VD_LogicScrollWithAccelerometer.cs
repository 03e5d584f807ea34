/*
 * Offsets the object from its starting position by the latest accelerometer reading each
 * LateUpdate. A per-axis dead zone filters out small changes in the reading. The offset shrinks
 * with the object's starting depth, so farther objects move less.
 */
using UnityEngine;

public class VD_LogicScrollWithAccelerometer : VD_Logic
{
	private Vector3 currentScroll;

	private Vector3 initPos;

	private VD_InputManager inputManager;

	public override void Initialize()
	{
		this.inputManager = VD_InputManager.Instance;
		this.initPos = base.transform.position;
		base.Initialize();
	}

	public override void Reset()
	{
		this.currentScroll = Vector2.zero;
		base.Reset();
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		Vector3 vector = this.inputManager.GetLastAccelerometerInput();
		// An axis takes the new reading only when it differs from the stored one by more than the
		// threshold: with threshold 0.05 and stored 0.10, a reading of 0.13 is ignored but 0.16 is
		// stored.
		if (Mathf.Abs(this.currentScroll.x - vector.x) > this.inputManager.minDisplacementForScrollWithAccelerometer)
		{
			this.currentScroll = new Vector3(vector.x, this.currentScroll.y, this.currentScroll.z);
		}
		if (Mathf.Abs(this.currentScroll.y - vector.y) > this.inputManager.minDisplacementForScrollWithAccelerometer)
		{
			this.currentScroll = new Vector3(this.currentScroll.x, vector.y, this.currentScroll.z);
		}
		if (Mathf.Abs(this.currentScroll.z - vector.z) > this.inputManager.minDisplacementForScrollWithAccelerometer)
		{
			this.currentScroll = new Vector3(this.currentScroll.x, this.currentScroll.y, vector.z);
		}
		this.MoveScroll();
	}

	private void SetInitDisplacement()
	{
		this.initPos = base.transform.position;
	}

	private void MoveScroll()
	{
		float zFactor = this.GetZFactor();
		// Accelerometer y drives world x and accelerometer x drives world y; the stored z reading
		// is never used, and the object keeps its starting depth.
		base.transform.position = new Vector3(this.currentScroll.y * zFactor * this.inputManager.scrollWithAccelerometerMoveFactorX + this.initPos.x, this.currentScroll.x * zFactor * this.inputManager.scrollWithAccelerometerMoveFactorY + this.initPos.y, this.initPos.z);
	}

	private float GetZFactor()
	{
		// A starting depth of 0 gives factor 0 and pins the object to initPos; otherwise factor is
		// scrollWithAccelerometerZFactor / z, e.g. factor 2 at z 10 gives 0.2.
		if (this.initPos.z == 0f)
		{
			return 0f;
		}
		return 1f / this.initPos.z * this.inputManager.scrollWithAccelerometerZFactor;
	}
}
