using UnityEngine;

// Shakes the camera it is on: for shakeTime seconds it moves around its place by up to shakeAmount
public class VD_ShakeCamera : MonoBehaviour
{
	public float shakeTime = 0.4f;
	public float shakeAmount = 4f;

	private float remainingTime;
	private Vector3 offset;

	public void ShakeCamera()
	{
		ShakeCamera(shakeTime);
	}

	public void ShakeCamera(float time)
	{
		remainingTime = Mathf.Max(remainingTime, time);
	}

	// after the camera is placed: last frame's offset goes, a new one while shaking
	void LateUpdate()
	{
		transform.position -= offset;
		offset = Vector3.zero;
		if (remainingTime > 0f)
		{
			remainingTime -= Time.deltaTime;
			offset = new Vector3((Random.value - 0.5f) * 2f * shakeAmount, (Random.value - 0.5f) * 2f * shakeAmount, 0f);
			transform.position += offset;
		}
	}
}
