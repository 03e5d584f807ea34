using UnityEngine;

public class AnimatedUV : MonoBehaviour
{
	public bool SETCOLOR;
	public bool GIVEALPHA;
	public bool ELIMINATEALPHA;
	public float timeToFade;
	public float timeToReach;

	public void SetAlpha(float alpha)
	{
		throw new System.NotImplementedException();
	}
}
