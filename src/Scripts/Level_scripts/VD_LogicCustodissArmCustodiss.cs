using UnityEngine;

public class VD_LogicCustodissArmCustodiss : VD_Logic
{
	public void Attack()
	{
		throw new System.NotImplementedException();
	}

	public void SetAlert(bool alert)
	{
		throw new System.NotImplementedException();
	}
}
