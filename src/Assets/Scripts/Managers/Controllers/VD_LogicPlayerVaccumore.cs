using UnityEngine;

public class VD_LogicPlayerVaccumore : VD_Logic
{
	public void InitializeVaccumore(float timerIronStomach, int multiplicadorOnFire)
	{
		throw new System.NotImplementedException();
	}

	public void SetVelocityModifier(float modifier)
	{
		throw new System.NotImplementedException();
	}

	public void AddSuckingVelocityModifier(float modifier)
	{
		throw new System.NotImplementedException();
	}

	public void FillVaccumoreMenu(bool reset)
	{
		throw new System.NotImplementedException();
	}

	public void UpdateVaccumoreMenuGraphics()
	{
		throw new System.NotImplementedException();
	}
}
