using UnityEngine;

public class AnimatedUV : MonoBehaviour
{
	public bool SETCOLOR;
	public bool GIVEALPHA;
	public bool ELIMINATEALPHA;
	public float timeToFade;
	public float timeToReach;

	// seconds a full fade in or out takes
	public const float fadeTime = 5f;

	// GIVEALPHA fades the layer in, ELIMINATEALPHA out: timeToReach is how far in it is (0 to fadeTime seconds),
	// timeToFade the seconds left of the fade
	void Update()
	{
		if (GIVEALPHA || ELIMINATEALPHA)
		{
			timeToReach = Mathf.Clamp(timeToReach + (GIVEALPHA ? Time.deltaTime : -Time.deltaTime), 0f, fadeTime);
			timeToFade = Mathf.Max(0f, timeToFade - Time.deltaTime);
			SetAlpha(timeToReach / fadeTime);
		}
	}

	// The layer's transparency (fog, rain)
	public void SetAlpha(float alpha)
	{
		Material material = GetComponent<Renderer>().material;
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
}
