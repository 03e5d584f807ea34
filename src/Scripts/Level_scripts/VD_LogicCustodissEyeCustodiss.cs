using UnityEngine;

public class VD_LogicCustodissEyeCustodiss : VD_Logic
{
	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	public void SetFree()
	{
		throw new System.NotImplementedException();
	}

	public void ReturnToCenter()
	{
		throw new System.NotImplementedException();
	}

	public bool IsAtCenter()
	{
		throw new System.NotImplementedException();
	}
}
