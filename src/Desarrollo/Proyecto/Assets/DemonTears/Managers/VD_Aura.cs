using UnityEngine;

// The glow around the Born in the colour of the chosen brush: it fades to a new colour, or takes it at once when forced
public class VD_Aura : MonoBehaviour
{
	// share of the way to the new colour per second
	public float changeSpeed = 4f;

	private Color targetColor;

	public void SetColor(TerrainColor color)
	{
		targetColor = VD_Brush.GetColor(color);
	}

	public void ForceToTargetColor()
	{
		GetComponent<Renderer>().material.color = targetColor;
	}

	void Update()
	{
		Color c = GetComponent<Renderer>().material.color;
		float t = Mathf.Clamp01(changeSpeed * Time.deltaTime);
		GetComponent<Renderer>().material.color = new Color(c.r + (targetColor.r - c.r) * t, c.g + (targetColor.g - c.g) * t, c.b + (targetColor.b - c.b) * t, c.a + (targetColor.a - c.a) * t);
	}
}
