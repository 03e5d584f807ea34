using UnityEngine;

// Shyphonith's shot: a beam from the gun to the target, shown at once and then fading out
public class VD_LogicShyphonithShoot : VD_Logic
{
	// alpha per second
	public float fadeOutSpeed = 4f;

	private float alpha;

	// The beam from one point to the other, width wide, at depth z
	public void SetDimensions(Vector3 from, Vector3 to, float width, float z)
	{
		Vector3 d = to - from;
		transform.position = new Vector3((from.x + to.x) * 0.5f, (from.y + to.y) * 0.5f, z);
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(d.y, d.x) * 180f / Mathf.PI);
		transform.localScale = new Vector3(new Vector2(d.x, d.y).magnitude, width, 1f);
	}

	public void Show()
	{
		alpha = 1f;
		ApplyAlpha();
		GetComponent<Renderer>().enabled = true;
	}

	public void Hide()
	{
		ChangeState(LogicState.FadeOut);
	}

	public void ForceHide()
	{
		GetComponent<Renderer>().enabled = false;
		ChangeState(LogicState.Disactivated);
	}

	protected override LogicState UpdateState()
	{
		if (currentState == LogicState.FadeOut)
		{
			alpha -= fadeOutSpeed * Time.deltaTime;
			ApplyAlpha();
			if (alpha <= 0f)
			{
				GetComponent<Renderer>().enabled = false;
				return LogicState.Disactivated;
			}
		}
		return currentState;
	}

	void ApplyAlpha()
	{
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
	}
}
