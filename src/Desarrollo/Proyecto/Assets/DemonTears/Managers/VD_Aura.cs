using UnityEngine;

public class VD_Aura : MonoBehaviour
{
	public void SetColor(TerrainColor color)
	{
		throw new System.NotImplementedException();
	}

	public void ForceToTargetColor()
	{
		throw new System.NotImplementedException();
	}
}
