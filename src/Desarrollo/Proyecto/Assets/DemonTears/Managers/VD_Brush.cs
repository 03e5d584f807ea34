using UnityEngine;

public class VD_Brush : MonoBehaviour
{
	public TerrainColor paintColor;

	private Material material;

	public void Initialize()
	{
		Renderer brushRenderer = GetComponent<Renderer>();
		material = brushRenderer != null && brushRenderer.sharedMaterial != null ? brushRenderer.sharedMaterial : new Material(VD_BrushManager.Instance.brushMaterialShader);
		material.color = VD_Brush.GetColor(paintColor);
	}

	public Material GetMaterial()
	{
		return material;
	}

	public float GetAlphaMaskValue(float u, float v)
	{
		throw new System.NotImplementedException();
	}

	public void ReleaseBrushMaterial()
	{
		throw new System.NotImplementedException();
	}

	public void SetLevelBrushTexture(VD_LevelBrushes levelBrushes)
	{
		throw new System.NotImplementedException();
	}

	// The colour each paint is drawn with
	public static Color GetColor(TerrainColor color)
	{
		switch (color)
		{
		case TerrainColor.Blue: return new Color(0.1f, 0.3f, 1f, 1f);
		case TerrainColor.Red: return new Color(1f, 0.1f, 0.1f, 1f);
		case TerrainColor.Green: return new Color(0.1f, 0.8f, 0.2f, 1f);
		case TerrainColor.Brown: return new Color(0.5f, 0.3f, 0.1f, 1f);
		case TerrainColor.Yellow: return new Color(1f, 0.9f, 0.1f, 1f);
		default: return new Color(1f, 1f, 1f, 0f);
		}
	}
}
