using UnityEngine;

// The bar of paint left: its width is the part of the paint left; taken paint flies back to it
public class VD_HudColorBarCounter : VD_HudElement
{
	public static VD_HudColorBarCounter Instance;

	private float remaining = 1f;

	void Awake()
	{
		Instance = this;
	}

	public void SetRemaining(float perc)
	{
		remaining = perc;
	}

	protected override void SetScale()
	{
		transform.localScale = new Vector3(initialScale.x * remaining, initialScale.y, initialScale.z);
	}
}
