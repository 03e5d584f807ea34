using UnityEngine;

// A terrain's colour map read from its texture: each pixel is a TerrainColor. It keeps the terrain's own colours,
// which the eraser gives back. A copy shares the maps, so paint set through any copy is on the terrain.
public struct TerrainTextureReader
{
	public int currentWidth;
	public int currentHeight;

	private TerrainColor[] colors;
	private TerrainColor[] ownColors;

	// The colour each TerrainColor is drawn with in a terrain texture, in the enum's order
	private static readonly Color[] pixelColors = {
		Color.black, new Color(0f, 0f, 1f), new Color(0.5f, 0.25f, 0f), Color.clear, new Color(0f, 1f, 0f),
		Color.gray, new Color(1f, 0f, 0f), Color.white, new Color(1f, 1f, 0f)
	};

	public void Read(Texture2D texture)
	{
		currentWidth = texture.width;
		currentHeight = texture.height;
		Color[] pixels = texture.GetPixels(0, 0, currentWidth, currentHeight);
		ownColors = new TerrainColor[pixels.Length];
		for (int i = 0; i < pixels.Length; i++)
		{
			ownColors[i] = ToTerrainColor(pixels[i]);
		}
		colors = (TerrainColor[])ownColors.Clone();
	}

	// Every pixel back to the terrain's own colour
	public void ResetColors()
	{
		System.Array.Copy(ownColors, colors, colors.Length);
	}

	// The nearest terrain colour; a transparent pixel is Empty
	public static TerrainColor ToTerrainColor(Color pixel)
	{
		int nearest = (int)TerrainColor.Empty;
		if (pixel.a >= 0.5f)
		{
			float best = float.MaxValue;
			for (int i = 0; i < pixelColors.Length; i++)
			{
				float d = Sq(pixel.r - pixelColors[i].r) + Sq(pixel.g - pixelColors[i].g) + Sq(pixel.b - pixelColors[i].b) + Sq(pixel.a - pixelColors[i].a);
				if (d < best)
				{
					best = d;
					nearest = i;
				}
			}
		}
		return (TerrainColor)nearest;
	}

	static float Sq(float f)
	{
		return f * f;
	}

	public int CorrectX(int x)
	{
		return Mathf.Clamp(x, 0, currentWidth - 1);
	}

	public int CorrectY(int y)
	{
		return Mathf.Clamp(y, 0, currentHeight - 1);
	}

	public TerrainColor GetTerrainColor(int x, int y)
	{
		return colors[y * currentWidth + x];
	}

	// Air and the non paintable ground take no paint
	public static bool IsPhysicsPaintable(TerrainColor color)
	{
		return color != TerrainColor.Empty && color != TerrainColor.NonTraspasableNonPaintable;
	}

	// Paints the pixel when the terrain takes paint there; the eraser (Black) gives it back its own colour
	public bool SetTerrainColorIfPhysicsPaintable(int x, int y, TerrainColor color)
	{
		int i = y * currentWidth + x;
		if (!IsPhysicsPaintable(ownColors[i]))
		{
			return false;
		}
		colors[i] = color == TerrainColor.Black ? ownColors[i] : color;
		return true;
	}
}
