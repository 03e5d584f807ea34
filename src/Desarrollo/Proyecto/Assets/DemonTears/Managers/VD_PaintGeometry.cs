using UnityEngine;

public class VD_PaintGeometry
{
	public void Initialize()
	{
		throw new System.NotImplementedException();
	}
}
