using UnityEngine;

public class VD_MiniGameCustodissObjectManager : VD_Logic
{
	public void Initialize(float minVelocity, float sumRandomVelocity)
	{
		throw new System.NotImplementedException();
	}

	public void ResetRound()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateRound()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateManager()
	{
		throw new System.NotImplementedException();
	}

	public int GetTargetCount()
	{
		throw new System.NotImplementedException();
	}

	public void HacerSaltarObjetos()
	{
		throw new System.NotImplementedException();
	}
}
