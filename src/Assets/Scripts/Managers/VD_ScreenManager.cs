using UnityEngine;

public class VD_ScreenManager : VD_Manager
{
	public static VD_ScreenManager Instance;

	public Vector2 gameResolution;
	public bool usingBlackBorders;
	public bool usingBlackBordersDefault;

	void Awake()
	{
		Instance = this;
	}

	public void UpdateResolution()
	{
		throw new System.NotImplementedException();
	}

	public VD_Screen CalculateScreenByPosition(Vector3 position, bool b)
	{
		throw new System.NotImplementedException();
	}

	public ScreenCenterDisplacement GetCurrentScreenCenterDisplacement()
	{
		throw new System.NotImplementedException();
	}

	public ScreenCenterDisplacement GetLastScreenCenterDisplacement()
	{
		throw new System.NotImplementedException();
	}
}
