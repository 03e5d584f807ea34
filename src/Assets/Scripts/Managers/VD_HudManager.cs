using UnityEngine;

public class VD_HudManager : VD_Manager
{
	public static VD_HudManager Instance;

	public Vector2 halfHudSize;
	public float hudZposition;
	public float iPadHudFactor;
	public float DefaultHideElapsedTime;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		throw new System.NotImplementedException();
	}

	override public void StartUpdating()
	{
		base.StartUpdating();
		throw new System.NotImplementedException();
	}

	public void UpdateResolution()
	{
		throw new System.NotImplementedException();
	}

	public Camera GetHudCamera()
	{
		throw new System.NotImplementedException();
	}

	public VD_Device GetDevice()
	{
		throw new System.NotImplementedException();
	}

	public HudMode GetHudMode()
	{
		throw new System.NotImplementedException();
	}

	public void SetHudMode(HudMode mode)
	{
		throw new System.NotImplementedException();
	}

	public void AddHudElement(string name)
	{
		throw new System.NotImplementedException();
	}

	public void RemoveHudElement(string name)
	{
		throw new System.NotImplementedException();
	}

	public bool HasHudElement(string name)
	{
		throw new System.NotImplementedException();
	}

	public VD_HudElement GetHudElement(string name)
	{
		throw new System.NotImplementedException();
	}

	public int GetNumberOfClickedElements()
	{
		throw new System.NotImplementedException();
	}

	public float HudToScreenClickX(float x)
	{
		throw new System.NotImplementedException();
	}

	public float HudToScreenClickY(float y)
	{
		throw new System.NotImplementedException();
	}

	public void SetFocus(string name)
	{
		throw new System.NotImplementedException();
	}

	public void MoveFocus(VD_HudElement.THudDirections direction)
	{
		throw new System.NotImplementedException();
	}

	public VD_HudElement.THudDirections GetLastDirectionMove()
	{
		throw new System.NotImplementedException();
	}

	public bool GetKeyboardPressed(bool b)
	{
		throw new System.NotImplementedException();
	}
}
