using UnityEngine;
using System.Collections.Generic;

public class VD_PaintElectricity : VD_Paint
{
	public void SetElectricityPath(ref List<TerrainPosition> path, Vector3 from, Vector3 to, float z)
	{
		throw new System.NotImplementedException();
	}

	public bool CheckIfPathHasBeenDisconnected(VD_Quad electricityRemoved)
	{
		throw new System.NotImplementedException();
	}

	public bool CheckIfPathHasBeenDisconnectedOutside(VD_Quad electricityRemoved)
	{
		throw new System.NotImplementedException();
	}
}
