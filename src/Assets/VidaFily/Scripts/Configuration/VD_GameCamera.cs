using UnityEngine;

public class VD_GameCamera : MonoBehaviour
{
	public static VD_GameCamera Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateCamera()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateResolution()
	{
		throw new System.NotImplementedException();
	}

	public CameraMode GetCameraMode()
	{
		throw new System.NotImplementedException();
	}

	public bool IsTransitioning()
	{
		throw new System.NotImplementedException();
	}

	public float GetTransitionPerc()
	{
		throw new System.NotImplementedException();
	}
}
