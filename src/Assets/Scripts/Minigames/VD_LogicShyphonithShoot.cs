using UnityEngine;

public class VD_LogicShyphonithShoot : VD_Logic
{
	public void SetDimensions(Vector3 from, Vector3 to, float width, float z)
	{
		throw new System.NotImplementedException();
	}

	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	public void ForceHide()
	{
		throw new System.NotImplementedException();
	}
}
