using UnityEngine;

// Reads the mouse, the touches, the keyboard and the accelerometer from Unity's Input for the rest of the game.
// The game draws its own mouse pointer: its position moves with the mouse, scaled by the mouse speed.
public class VD_InputManager : VD_Manager
{
	public static VD_InputManager Instance;

	// Scroll with accelerometer
	public float minDisplacementForScrollWithAccelerometer;
	public float scrollWithAccelerometerMoveFactorX;
	public float scrollWithAccelerometerMoveFactorY;
	public float scrollWithAccelerometerZFactor;

	// 0..1 (the settings bar); 0.5 moves the pointer as the mouse moves
	private float mouseSpeed = 0.5f;
	private Vector3 mousePosition;
	private Vector3 lastHardwareMousePosition;
	private Vector3 lastAccelerometerInput;
	private bool controlEnabled;
	private bool inputEnabled;
	private bool keyboardModeActive;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		controlEnabled = true;
		inputEnabled = true;
		keyboardModeActive = false;
		lastHardwareMousePosition = Input.mousePosition;
		mousePosition = Input.mousePosition;
		lastAccelerometerInput = Input.acceleration;
	}

	void Update()
	{
		if (!canStartUpdating)
		{
			return;
		}
		Vector3 hardwareMousePosition = Input.mousePosition;
		mousePosition += (hardwareMousePosition - lastHardwareMousePosition) * mouseSpeed * 2f;
		lastHardwareMousePosition = hardwareMousePosition;
		ClampMousePosition();
		lastAccelerometerInput = Input.acceleration;
	}

	void ClampMousePosition()
	{
		mousePosition.x = Mathf.Clamp(mousePosition.x, 0f, Screen.width);
		mousePosition.y = Mathf.Clamp(mousePosition.y, 0f, Screen.height);
		mousePosition.z = 0f;
	}

	public void UpdateResolution()
	{
		ClampMousePosition();
	}

	// The HUD takes no pointer or keyboard input while disabled (a purchase dialog, a loading screen)
	public void SetInputEnabled(bool b)
	{
		inputEnabled = b;
	}

	public bool IsInputEnabled()
	{
		return inputEnabled;
	}

	// While typing a name, the keys are text and not HUD navigation
	public void SetInputKeyboardModeActive(bool b)
	{
		keyboardModeActive = b;
	}

	public bool IsInputKeyboardModeActive()
	{
		return keyboardModeActive;
	}

	// The characters typed this frame while typing a name ("\b" erases, "\n" or "\r" is Return)
	public string GetTypedText()
	{
		return keyboardModeActive ? Input.inputString : "";
	}

	// Whether the player controls the game (off during flashes and cut scenes)
	public bool CanControl()
	{
		return controlEnabled;
	}

	public void EnableControl()
	{
		controlEnabled = true;
	}

	public void DisableControl()
	{
		controlEnabled = false;
	}

	public Vector3 GetScreenMousePosition()
	{
		return mousePosition;
	}

	public Vector3 GetWorldMousePosition()
	{
		return VD_GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint(mousePosition);
	}

	public void SetMousePosition(Vector3 p)
	{
		mousePosition = p;
		ClampMousePosition();
	}

	public void ResetMousePosition()
	{
		SetMousePosition(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
	}

	public float GetMouseSpeed()
	{
		return mouseSpeed;
	}

	public void SetMouseSpeed(float s)
	{
		mouseSpeed = s;
	}

	// The keyboard's walk: arrows or A / D, while the player controls the game
	public MoveDirection GetKeyboardMoveDirection()
	{
		bool left = Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
		bool right = Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);
		return !controlEnabled || left == right ? MoveDirection.Stop : left ? MoveDirection.Left : MoveDirection.Right;
	}

	// The keyboard's jump: Space, while the player controls the game
	public bool IsJumpKeyDown()
	{
		return controlEnabled && Input.GetKeyDown(KeyCode.Space);
	}

	public Vector3 GetLastAccelerometerInput()
	{
		return lastAccelerometerInput;
	}
}
