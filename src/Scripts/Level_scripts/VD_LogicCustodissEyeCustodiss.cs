using UnityEngine;

// The Custodiss's eye: free, it looks around its centre; before the head strikes it goes back to the centre
public class VD_LogicCustodissEyeCustodiss : VD_Logic
{
	// how far from the centre it looks, and how fast it moves
	public float range = 6f;
	public float speed = 30f;

	private Vector3 center;
	private Vector3 target;
	private bool free;

	public override void Initialize()
	{
		center = target = transform.localPosition;
		base.Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		transform.localPosition = target = center;
		free = true;
		Show();
	}

	public void Show()
	{
		GetComponent<Renderer>().enabled = true;
	}

	public void Hide()
	{
		GetComponent<Renderer>().enabled = false;
	}

	public void SetFree()
	{
		free = true;
	}

	public void ReturnToCenter()
	{
		free = false;
		target = center;
	}

	public bool IsAtCenter()
	{
		return transform.localPosition == center;
	}

	// towards its target; a free eye takes another place to look at once there
	protected override LogicState UpdateState()
	{
		Vector3 to = target - transform.localPosition;
		float step = speed * Time.deltaTime;
		transform.localPosition = to.magnitude <= step ? target : transform.localPosition + to.normalized * step;
		if (free && transform.localPosition == target)
		{
			target = center + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
		}
		return currentState;
	}
}
