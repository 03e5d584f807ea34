using UnityEngine;

public class AnimatedUV : MonoBehaviour
{
	public bool SETCOLOR;
	public bool GIVEALPHA;
	public bool ELIMINATEALPHA;
	public float timeToFade;
	public float timeToReach;

	// The layer's transparency (fog, rain)
	public void SetAlpha(float alpha)
	{
		Material material = GetComponent<Renderer>().material;
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
}
