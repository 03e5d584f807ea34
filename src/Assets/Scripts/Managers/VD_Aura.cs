using UnityEngine;

// The Born's aura: its colour goes over to the colour of the brush
public class VD_Aura : MonoBehaviour
{
	public float colorChangeSpeed = 4f;

	private TerrainColor color;
	private Color targetColor;
	private Color currentColor;

	public void SetColor(TerrainColor color)
	{
		this.color = color;
		targetColor = VD_Brush.GetColor(color);
	}

	public TerrainColor GetColor()
	{
		return color;
	}

	public void ForceToTargetColor()
	{
		currentColor = targetColor;
		GetComponent<Renderer>().material.color = currentColor;
	}

	void Update()
	{
		// Lerp by speed * deltaTime eases toward the target. At 4 and 60 fps, each frame covers
		// about 6.7% of what is left.
		currentColor = Color.Lerp(currentColor, targetColor, colorChangeSpeed * Time.deltaTime);
		GetComponent<Renderer>().material.color = currentColor;
	}
}
