using UnityEngine;

// A background layer that drifts on its own; it stands still while it is not seen
public class BackgroundMoving : MonoBehaviour
{
	// units per second
	public Vector3 speed;

	private bool noNeedToUpdate;

	public void SetNoNeedToUpdate(bool b)
	{
		noNeedToUpdate = b;
	}

	void Update()
	{
		if (!noNeedToUpdate)
		{
			transform.localPosition += speed * Time.deltaTime;
		}
	}
}
