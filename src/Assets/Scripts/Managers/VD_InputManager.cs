using UnityEngine;

public class VD_InputManager : VD_Manager
{
	public static VD_InputManager Instance;

	// Scroll with accelerometer
	public float minDisplacementForScrollWithAccelerometer;
	public float scrollWithAccelerometerMoveFactorX;
	public float scrollWithAccelerometerMoveFactorY;
	public float scrollWithAccelerometerZFactor;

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

	public void SetInputEnabled(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void SetInputKeyboardModeActive(bool b)
	{
		throw new System.NotImplementedException();
	}

	public bool CanControl()
	{
		throw new System.NotImplementedException();
	}

	public void EnableControl()
	{
		throw new System.NotImplementedException();
	}

	public void DisableControl()
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetScreenMousePosition()
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetWorldMousePosition()
	{
		throw new System.NotImplementedException();
	}

	public void SetMousePosition(Vector3 p)
	{
		throw new System.NotImplementedException();
	}

	public void ResetMousePosition()
	{
		throw new System.NotImplementedException();
	}

	public float GetMouseSpeed()
	{
		throw new System.NotImplementedException();
	}

	public void SetMouseSpeed(float s)
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetLastAccelerometerInput()
	{
		throw new System.NotImplementedException();
	}
}
