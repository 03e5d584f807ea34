using UnityEngine;

// The camera that looks at the level: orthographic, as high as the game size. In Normal mode it shows the screen
// (VD_ScreenManager) the Born is in, in CameraVoid mode it follows the Born; a change of mode can be a transition.
public class VD_GameCamera : MonoBehaviour
{
	public static VD_GameCamera Instance;

	public float transitionTime = 1f;

	private Camera gameCamera;
	private CameraMode cameraMode = CameraMode.Normal;
	private float transitionElapsed;
	private bool transitioning;

	void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		gameCamera = GetComponent<Camera>();
		gameCamera.orthographic = true;
		transitioning = false;
	}

	// Places the camera on what it looks at now
	public void UpdateCamera()
	{
		VD_GameWorldManager gameWorldManager = VD_GameWorldManager.Instance;
		VD_LogicBorn born = gameWorldManager != null ? gameWorldManager.GetBorn() : null;
		if (born == null)
		{
			return;
		}
		Vector3 target = born.transform.position;
		if (cameraMode == CameraMode.Normal)
		{
			// Normal mode snaps to the centre of the screen holding the Born, so the view moves
			// one screen at a time.
			target = VD_ScreenManager.Instance.CalculateScreenByPosition(target, true).quad.center;
		}
		// Z is kept so the camera stays at its depth.
		transform.position = new Vector3(target.x, target.y, transform.position.z);
	}

	// The camera sees the game and, on a screen of another aspect, the borders around it (black or not)
	public void UpdateResolution()
	{
		if (gameCamera != null)
		{
			// Half the height, as orthographicSize is half the vertical view.
			gameCamera.orthographicSize = VD_ConfigurationManager.GetInstance().GetGamePlusBordersSize().y * 0.5f;
		}
	}

	public void SetCameraMode(CameraMode mode, bool transition)
	{
		// A transition happens only when the mode really changes; without one the camera jumps
		// now.
		transitioning = transition && mode != cameraMode;
		transitionElapsed = 0f;
		cameraMode = mode;
		if (!transitioning)
		{
			UpdateCamera();
		}
	}

	public CameraMode GetCameraMode()
	{
		return cameraMode;
	}

	public bool IsTransitioning()
	{
		return transitioning;
	}

	// 0 at the start of a transition, 1 at its end
	public float GetTransitionPerc()
	{
		// Outside a transition it reports 1, as if finished.
		return transitioning ? Mathf.Clamp01(transitionElapsed / transitionTime) : 1f;
	}

	void LateUpdate()
	{
		if (transitioning)
		{
			transitionElapsed += Time.deltaTime;
			// Ends once elapsed reaches transitionTime; with a transitionTime of 0 it ends at the
			// first LateUpdate.
			transitioning = transitionElapsed < transitionTime;
		}
		UpdateCamera();
	}
}
