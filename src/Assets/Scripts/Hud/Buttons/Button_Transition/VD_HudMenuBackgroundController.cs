using UnityEngine;

// Slides the select-level background from the centre to the levels on its left or right, and back
public class VD_HudMenuBackgroundController : MonoBehaviour
{
	public float defaultTransitionTime = 0.5f;
	// how far the background slides to show a side
	public float sideDistance = 10f;

	private BackgroundMoveDirection direction = BackgroundMoveDirection.ToCenter;
	private Vector3 center;
	private Vector3 from;
	private Vector3 to;
	private float transitionTime;
	private float elapsed;

	void Awake()
	{
		// The start position becomes the centre, so the object must sit at the centre when it
		// wakes.
		center = from = to = transform.localPosition;
	}

	void Update()
	{
		// A zero transitionTime never enters here, so the division below never divides by zero.
		if (elapsed < transitionTime)
		{
			// The clamp makes the last frame land exactly on the target.
			elapsed = Mathf.Min(elapsed + Time.deltaTime, transitionTime);
			transform.localPosition = from + (to - from) * (elapsed / transitionTime);
		}
	}

	public BackgroundMoveDirection GetBackgroundMoveDirection()
	{
		return direction;
	}

	// The time back to the centre from where the background is now, at the default pace
	public float CalculateTransitionTimeToReturnToCenter()
	{
		// With the defaults of 0.5 s and 10 units, a background 4 units from the centre takes 0.2
		// s to return.
		return defaultTransitionTime * Vector3.Distance(transform.localPosition, center) / sideDistance;
	}

	// info: Complete, the whole way back
	public void MoveToCenter(bool force, TransitionInfo info, float time)
	{
		Move(BackgroundMoveDirection.ToCenter, center, force, time);
	}

	public void MoveToLeft(bool force, float time)
	{
		Move(BackgroundMoveDirection.ToLeftLevel, center - new Vector3(sideDistance, 0f, 0f), force, time);
	}

	public void MoveToRight(bool force, float time)
	{
		Move(BackgroundMoveDirection.ToRightLevel, center + new Vector3(sideDistance, 0f, 0f), force, time);
	}

	// force: there at once
	void Move(BackgroundMoveDirection newDirection, Vector3 target, bool force, float time)
	{
		direction = newDirection;
		from = transform.localPosition;
		to = target;
		elapsed = 0f;
		// Forcing, or a time of zero or less, places the background at once. Update then skips it.
		transitionTime = force ? 0f : time;
		if (transitionTime <= 0f)
		{
			transform.localPosition = target;
		}
	}
}
