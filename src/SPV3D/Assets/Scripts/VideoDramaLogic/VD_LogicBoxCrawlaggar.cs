using UnityEngine;

public class VD_LogicBoxCrawlaggar : VD_Logic
{
	public void EnablePhysics()
	{
		throw new System.NotImplementedException();
	}

	public void DisablePhysics()
	{
		throw new System.NotImplementedException();
	}
}
