using UnityEngine;

public class VD_LogicPlayerKlimeth : VD_Logic
{
	public static VD_LogicPlayerKlimeth Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ActivateAlertState()
	{
		throw new System.NotImplementedException();
	}
}
