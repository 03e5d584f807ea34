using System.Collections.Generic;
using UnityEngine;

// Keeps the HUD elements on screen (by GameObject name), turns the pointer and the keys into their press state
// and focus each frame, then lets each element apply its effects. HUD coordinates: (0,0) at the bottom left,
// halfHudSize * 2 at the top right, in game units.
public class VD_HudManager : VD_Manager
{
	public static VD_HudManager Instance;

	public Vector2 halfHudSize;
	public float hudZposition = 10f;
	public float iPadHudFactor = 1.5f;
	public float DefaultHideElapsedTime = 0.5f;

	private Camera hudCamera;
	private HudMode hudMode = HudMode.Slide;
	private List<VD_HudElement> addedElements = new List<VD_HudElement>();
	private Dictionary<string, VD_HudElement> knownElements = new Dictionary<string, VD_HudElement>();
	private VD_HudElement focusedElement;
	private VD_HudElement.THudDirections lastDirectionMove;
	private bool keyboardPressed;
	private int numberOfClickedElements;
	private VD_InputManager inputManager;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		inputManager = VD_InputManager.Instance;
		hudCamera = GetComponentInChildren<Camera>();
		hudCamera.orthographic = true;
		UpdateResolution();
	}

	// The HUD covers the game size; the camera sees all of it
	public void UpdateResolution()
	{
		halfHudSize = VD_ConfigurationManager.GetInstance().GetGameSize() * 0.5f;
		if (hudCamera != null)
		{
			hudCamera.orthographicSize = halfHudSize.y;
		}
		foreach (VD_HudElement element in addedElements.ToArray())
		{
			element.RecalculateTransforms();
		}
	}

	public Camera GetHudCamera()
	{
		return hudCamera;
	}

	public VD_Device GetDevice()
	{
		return Application.platform == RuntimePlatform.Android ? VD_Device.Android : VD_Device.IPhone;
	}

	public HudMode GetHudMode()
	{
		return hudMode;
	}

	public void SetHudMode(HudMode mode)
	{
		hudMode = mode;
		foreach (VD_HudElement element in addedElements.ToArray())
		{
			element.SetHudMode(mode);
		}
	}

	public void AddHudElement(string name)
	{
		VD_HudElement element = GetHudElement(name);
		if (element == null)
		{
			Debug.LogError("HUD element not found: " + name);
			return;
		}
		if (!element.IsInitialized())
		{
			element.Initialize();
		}
		if (!element.isAddedToHudManager)
		{
			addedElements.Add(element);
			element.isAddedToHudManager = true;
			// prepared for showing, then reset; its Reset may take it off again (a locked button)
			element.OnAddedToHudManager();
			element.Reset();
			if (element.isAddedToHudManager)
			{
				element.SetHudMode(hudMode);
			}
		}
	}

	public void RemoveHudElement(string name)
	{
		VD_HudElement element = GetHudElement(name);
		if (element != null && element.isAddedToHudManager)
		{
			addedElements.Remove(element);
			element.isAddedToHudManager = false;
			if (focusedElement == element)
			{
				focusedElement.OnUnfocus();
				focusedElement = null;
			}
			element.OnRemovedFromHudManager();
		}
	}

	public bool HasHudElement(string name)
	{
		VD_HudElement element = GetHudElement(name);
		return element != null && element.isAddedToHudManager;
	}

	// The element whose GameObject has this name, among the live ones
	public VD_HudElement GetHudElement(string name)
	{
		VD_HudElement element;
		if (knownElements.TryGetValue(name, out element) && element != null && element.name == name)
		{
			return element;
		}
		foreach (Object found in FindObjectsOfType(typeof(VD_HudElement)))
		{
			knownElements[found.name] = (VD_HudElement)found;
		}
		if (knownElements.TryGetValue(name, out element) && element != null)
		{
			return element;
		}
		return null;
	}

	public int GetNumberOfClickedElements()
	{
		return numberOfClickedElements;
	}

	// HUD to screen pixels, inside the black borders
	public float HudToScreenClickX(float x)
	{
		VD_ConfigurationManager conf = VD_ConfigurationManager.GetInstance();
		return conf.GetBlackBorderX() + x / (halfHudSize.x * 2f) * conf.GetScreenWithoutBordersWidth();
	}

	public float HudToScreenClickY(float y)
	{
		VD_ConfigurationManager conf = VD_ConfigurationManager.GetInstance();
		return conf.GetBlackBorderY() + y / (halfHudSize.y * 2f) * conf.GetScreenWithoutBordersHeight();
	}

	Vector2 ScreenToHud(Vector3 screen)
	{
		VD_ConfigurationManager conf = VD_ConfigurationManager.GetInstance();
		return new Vector2((screen.x - conf.GetBlackBorderX()) / conf.GetScreenWithoutBordersWidth() * halfHudSize.x * 2f,
			(screen.y - conf.GetBlackBorderY()) / conf.GetScreenWithoutBordersHeight() * halfHudSize.y * 2f);
	}

	public void SetFocus(string name)
	{
		SetFocus(GetHudElement(name));
	}

	void SetFocus(VD_HudElement element)
	{
		if (focusedElement == element)
		{
			return;
		}
		if (focusedElement != null)
		{
			focusedElement.OnUnfocus();
		}
		focusedElement = element;
		if (focusedElement != null)
		{
			focusedElement.OnFocus();
		}
	}

	public void MoveFocus(VD_HudElement.THudDirections direction)
	{
		lastDirectionMove = direction;
		if (focusedElement == null || !focusedElement.isAddedToHudManager)
		{
			return;
		}
		focusedElement.OnTryToMoveFocus();
		VD_HudElement next = focusedElement.GetNeighbour(direction);
		if (next != null)
		{
			SetFocus(next);
		}
		else if (direction == VD_HudElement.THudDirections.Left && (focusedElement.mLeftIntroElement != null || focusedElement is VD_HudSlidingBar))
		{
			focusedElement.DoLeftIntroAction();
		}
		else if (direction == VD_HudElement.THudDirections.Right && (focusedElement.mRightIntroElement != null || focusedElement is VD_HudSlidingBar))
		{
			focusedElement.DoRightIntroAction();
		}
	}

	public VD_HudElement.THudDirections GetLastDirectionMove()
	{
		return lastDirectionMove;
	}

	// Whether an arrow key moved the focus this frame (only left and right when horizontalOnly)
	public bool GetKeyboardPressed(bool horizontalOnly)
	{
		return keyboardPressed && (!horizontalOnly || lastDirectionMove == VD_HudElement.THudDirections.Left || lastDirectionMove == VD_HudElement.THudDirections.Right);
	}

	void Update()
	{
		if (!canStartUpdating)
		{
			return;
		}
		// the elements of a scene that was left are gone with it
		addedElements.RemoveAll(e => e == null);
		// keys first: a click from the keyboard takes effect this frame
		UpdateKeyboard();
		UpdatePointers();
		foreach (VD_HudElement element in addedElements.ToArray())
		{
			if (element != null && element.isAddedToHudManager)
			{
				element.ApplyHudElementEffects();
			}
		}
	}

	// The mouse (id -1) and the touches set the press state of the elements; a new press goes to the top element under it.
	// Only a pointer let go (not a cancelled touch, not input switched off) clicks.
	void UpdatePointers()
	{
		List<int> ids = new List<int>();
		List<Vector2> positions = new List<Vector2>();
		List<bool> held = new List<bool>();
		List<bool> began = new List<bool>();
		List<bool> released = new List<bool>();
		bool enabled = inputManager.IsInputEnabled();
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				ids.Add(touch.fingerId);
				positions.Add(ScreenToHud(touch.position));
				held.Add(enabled && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled);
				began.Add(enabled && touch.phase == TouchPhase.Began);
				released.Add(enabled && touch.phase == TouchPhase.Ended);
			}
		}
		else
		{
			ids.Add(-1);
			positions.Add(ScreenToHud(inputManager.GetScreenMousePosition()));
			held.Add(enabled && Input.GetMouseButton(0));
			began.Add(enabled && Input.GetMouseButtonDown(0));
			released.Add(enabled && !Input.GetMouseButton(0));
		}

		List<VD_HudElement> elements = addedElements.FindAll(e => e != null && e.quad != null);
		Dictionary<VD_HudElement, int> pressed = new Dictionary<VD_HudElement, int>();
		for (int p = 0; p < ids.Count; p++)
		{
			if (!began[p])
			{
				continue;
			}
			VD_HudElement top = null;
			foreach (VD_HudElement element in elements)
			{
				if (element.isTouchable && !element.disabled && !element.locked && element.quad.IsPointInsideQuad(positions[p])
					&& (top == null || element.quad.center.z < top.quad.center.z))
				{
					top = element;
				}
			}
			if (top != null)
			{
				pressed[top] = p;
			}
		}

		numberOfClickedElements = 0;
		foreach (VD_HudElement element in elements)
		{
			int p = -1;
			if (element.locked)
			{
				p = ids.IndexOf(element.lockedTouchId);
			}
			else if (pressed.ContainsKey(element))
			{
				p = pressed[element];
			}
			if (p < 0)
			{
				element.UpdatePressState(false, false, false, Vector2.zero, element.lockedTouchId);
			}
			else
			{
				element.UpdatePressState(held[p], pressed.ContainsKey(element), released[p] && element.quad.IsPointInsideQuad(positions[p]), positions[p], ids[p]);
			}
			if (element.isElementActivated())
			{
				numberOfClickedElements++;
			}
		}
	}

	// Arrows move the focus, Return clicks the focused element, Escape is the menu's back / pause
	void UpdateKeyboard()
	{
		keyboardPressed = false;
		if (!inputManager.IsInputEnabled())
		{
			return;
		}
		if (!inputManager.IsInputKeyboardModeActive())
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow)) { keyboardPressed = true; MoveFocus(VD_HudElement.THudDirections.Left); }
			if (Input.GetKeyDown(KeyCode.RightArrow)) { keyboardPressed = true; MoveFocus(VD_HudElement.THudDirections.Right); }
			if (Input.GetKeyDown(KeyCode.UpArrow)) { keyboardPressed = true; MoveFocus(VD_HudElement.THudDirections.Up); }
			if (Input.GetKeyDown(KeyCode.DownArrow)) { keyboardPressed = true; MoveFocus(VD_HudElement.THudDirections.Down); }
			if (Input.GetKeyDown(KeyCode.Return) && focusedElement != null && focusedElement.isAddedToHudManager && focusedElement.isTouchable)
			{
				focusedElement.DoClick(1);
			}
		}
		UpdateEscapeOrMinigameKeys();
	}

	// Escape is the menu's back / pause; while a minigame is played its controller reads the keys (its Escape pauses)
	void UpdateEscapeOrMinigameKeys()
	{
		VD_MiniGameController minigame = VD_MenuManager.Instance.GetMinigameController();
		if (minigame && VD_MenuManager.Instance.GetGameState() == GameState.Minigame)
		{
			minigame.ProcessKeyboardInput();
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			VD_MenuManager.Instance.OnESCAction();
		}
	}
}
