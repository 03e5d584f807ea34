using UnityEngine;

public class VD_Brush : MonoBehaviour
{
	public TerrainColor paintColor;

	private Material material;
	// the alpha of the level's brush texture, rows from the bottom
	private Color[] alphaMask;
	private int maskWidth;
	private int maskHeight;

	public void Initialize()
	{
		Renderer brushRenderer = GetComponent<Renderer>();
		// The shared material is used when there is one, so setting its colour changes it for
		// every renderer sharing it. Otherwise a new material is built from the manager's shader.
		material = brushRenderer != null && brushRenderer.sharedMaterial != null ? brushRenderer.sharedMaterial : new Material(VD_BrushManager.Instance.brushMaterialShader);
		material.color = VD_Brush.GetColor(paintColor);
	}

	public Material GetMaterial()
	{
		return material;
	}

	// The brush texture's alpha at (u, v), both 0..1
	public float GetAlphaMaskValue(float u, float v)
	{
		// SetLevelBrushTexture must have run first. u and v map to the texel at or below: u 0.5 on
		// a 64-wide mask gives x = (int)31.5 = 31.
		int x = Mathf.Clamp((int)(u * (maskWidth - 1)), 0, maskWidth - 1);
		int y = Mathf.Clamp((int)(v * (maskHeight - 1)), 0, maskHeight - 1);
		return alphaMask[y * maskWidth + x].a;
	}

	// The level lets go of its brush texture
	public void ReleaseBrushMaterial()
	{
		material.mainTexture = null;
	}

	// The level's world draws the brushes with its own texture
	public void SetLevelBrushTexture(VD_LevelBrushes levelBrushes)
	{
		Texture2D texture = levelBrushes.brushTexture;
		material.mainTexture = texture;
		maskWidth = texture.width;
		maskHeight = texture.height;
		// GetPixels needs the texture to be readable. Row 0 is the bottom row.
		alphaMask = texture.GetPixels(0, 0, maskWidth, maskHeight);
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
		// Any other colour, Black among them, gets transparent white.
		default: return new Color(1f, 1f, 1f, 0f);
		}
	}
}
