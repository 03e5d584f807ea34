using UnityEngine;

public class VD_LogicChangeLevel : VD_Logic
{
	public static VD_LogicChangeLevel Instance;

	void Awake()
	{
		Instance = this;
	}

	public void CancelChangeLevel()
	{
		throw new System.NotImplementedException();
	}
}
