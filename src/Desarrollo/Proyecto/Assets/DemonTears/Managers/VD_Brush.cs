using UnityEngine;

public class VD_Brush : MonoBehaviour
{
	public TerrainColor paintColor;

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public Material GetMaterial()
	{
		throw new System.NotImplementedException();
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
}
