using UnityEngine;

// Base of every HUD element: placed on the HUD camera by its alignment, clicked through its quad (HUD coordinates,
// (0,0) at the bottom left), added to and removed from the screen by VD_HudManager, which feeds it the input each frame
public class VD_HudElement : MonoBehaviour
{
	public enum THudDirections
	{
		Left,
		Right,
		Up,
		Down
	}

	// Layout
	public HudAlignment alignment = HudAlignment.Center;
	public float positionOffsetX;
	public float positionOffsetY;
	public float zOrder;
	public Vector3 initialScale;
	public Vector3 relativeElementPosition;

	// Click area
	public bool isTouchable = true;
	public float clickQuadOffsetLeft;
	public float clickQuadOffsetRight;
	public float clickQuadOffsetTop;
	public float clickQuadOffsetBottom;
	public VD_Quad quad;
	public Vector2 relativeClickPosition;
	public bool locked;
	public int lockedTouchId;

	// Keyboard / pad navigation links
	public VD_HudElement mUpHudElement;
	public VD_HudElement mDownHudElement;
	public VD_HudElement mLeftHudElement;
	public VD_HudElement mRightHudElement;
	public VD_HudElement mRightAuxHudElement;
	public VD_HudElement mLeftIntroElement;
	public VD_HudElement mRightIntroElement;

	// State
	public VD_HudManager hudManager;
	public VD_InputManager inputManager;
	public bool isAddedToHudManager;
	public bool isInitialized;
	// a disabled element takes no input (VD_HudElementTextured.Disable)
	internal bool disabled;

	// Press state of this frame, set by the HUD manager
	bool pressDown;
	bool pressUp;
	bool pressUpAndFingerReleased;
	bool activated;
	bool pendingClick;

	public virtual void Initialize()
	{
		hudManager = VD_HudManager.Instance;
		inputManager = VD_InputManager.Instance;
		initialScale = transform.localScale;
		// The click quad stays empty until the first RecalculateHudQuad.
		quad = new VD_Quad(Vector3.zero, 0f, 0f);
		isInitialized = true;
	}

	public virtual void Reset()
	{
		ClearPressState();
		pendingClick = false;
		RecalculateHudQuad();
	}

	public bool IsInitialized()
	{
		return isInitialized;
	}

	// Hooks for subclasses: the HUD manager drives input and effects
	public virtual void Update()
	{
	}

	// While on screen the element follows the HUD camera
	public virtual void LateUpdate()
	{
		if (isAddedToHudManager)
		{
			RecalculateHudQuad();
		}
	}

	public virtual void Show()
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.enabled = true;
		}
	}

	public virtual void Hide()
	{
		ForceHide();
	}

	public virtual void ForceHide()
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.enabled = false;
		}
	}

	// Takes the on-screen state of a twin element (the same control in another menu)
	public virtual void Sync(VD_HudElement hudElementToSyncFrom)
	{
		// Only activation and the click position are copied. Press flags and the lock stay this
		// element's own.
		activated = hudElementToSyncFrom.activated;
		relativeClickPosition = hudElementToSyncFrom.relativeClickPosition;
	}

	public virtual void SetHudMode(HudMode mode)
	{
	}

	public virtual void OnAddedToHudManager()
	{
		Show();
	}

	public virtual void OnRemovedFromHudManager()
	{
		ClearPressState();
		ForceHide();
	}

	public virtual void OnInitializeLevel()
	{
		RecalculateHudQuad();
	}

	public virtual void ApplyHudElementEffects()
	{
	}

	public virtual void RecalculateTransforms()
	{
		RecalculateHudQuad();
	}

	protected void RecalculateHudQuad()
	{
		// Without a HUD camera nothing moves and the click quad keeps its last value.
		if (hudManager == null || hudManager.GetHudCamera() == null)
		{
			return;
		}
		SetScale();
		SetRotation();
		// Position comes before the click quad, which is measured from transform.position.
		SetPosition();
		SetClickQuad();
	}

	// Position from the alignment on the HUD camera, the offsets and the z order
	protected virtual void SetPosition()
	{
		transform.position = AlignedPosition(Vector2.zero);
	}

	/// <summary>
	/// size is the element's world size. At a corner the element's edge sits at the screen edge,
	/// with offsets pointing inward. Example, TopLeft with half.x 10, size.x 2 and offset 1: x =
	/// camera x + 1 - 10 + 1 = camera x - 8. Center adds the offsets as given.
	/// </summary>
	protected Vector3 AlignedPosition(Vector2 size)
	{
		Vector3 position = hudManager.GetHudCamera().transform.position;
		Vector2 half = hudManager.halfHudSize;
		switch (alignment)
		{
		case HudAlignment.TopLeft:
			position.x += size.x * 0.5f - half.x + positionOffsetX;
			position.y += -size.y * 0.5f + half.y - positionOffsetY;
			break;
		case HudAlignment.TopRight:
			position.x += -size.x * 0.5f + half.x - positionOffsetX;
			position.y += -size.y * 0.5f + half.y - positionOffsetY;
			break;
		case HudAlignment.BottomLeft:
			position.x += size.x * 0.5f - half.x + positionOffsetX;
			position.y += size.y * 0.5f - half.y + positionOffsetY;
			break;
		case HudAlignment.BottomRight:
			position.x += -size.x * 0.5f + half.x - positionOffsetX;
			position.y += size.y * 0.5f - half.y + positionOffsetY;
			break;
		default:
			position.x += positionOffsetX;
			position.y += positionOffsetY;
			break;
		}
		// Depth ignores the camera: hudZposition plus zOrder, then relativeElementPosition is
		// added, including its z.
		position.z = hudManager.hudZposition + zOrder;
		return position + relativeElementPosition;
	}

	protected virtual void SetRotation()
	{
		transform.rotation = hudManager.GetHudCamera().transform.rotation;
	}

	protected virtual void SetScale()
	{
		transform.localScale = initialScale;
	}

	protected virtual void SetClickQuad()
	{
		quad = ClickQuad(Vector2.zero);
	}

	// The click quad in HUD coordinates around the element's position, grown by the click offsets
	protected VD_Quad ClickQuad(Vector2 size)
	{
		// Example: camera (5,0), half size (10,6), element at (5,0) gives centre (10,6). Offsets
		// left 1 and right 3 shift the centre by +1 and widen the quad by 4.
		Vector3 center = transform.position - hudManager.GetHudCamera().transform.position;
		center.x += hudManager.halfHudSize.x + (clickQuadOffsetRight - clickQuadOffsetLeft) * 0.5f;
		center.y += hudManager.halfHudSize.y + (clickQuadOffsetTop - clickQuadOffsetBottom) * 0.5f;
		center.z = hudManager.hudZposition + zOrder;
		return new VD_Quad(center, size.x + clickQuadOffsetLeft + clickQuadOffsetRight, size.y + clickQuadOffsetTop + clickQuadOffsetBottom);
	}

	// Input, as set each frame by the HUD manager

	// The pointer (touch) is held on the element
	public bool isElementActivated()
	{
		return activated;
	}

	// The pointer went down on the element this frame
	public bool isElementPressDown()
	{
		return pressDown;
	}

	// The pointer that held the element was released this frame, wherever
	public bool isElementPressUp()
	{
		return pressUp;
	}

	// The pointer that held the element was released over it this frame: a click
	public bool isElementPressUpAndFingerReleased()
	{
		return pressUpAndFingerReleased;
	}

	// A click that does not come from the pointer (keyboard, another element): seen at the next input update
	public void DoClick(int clickType)
	{
		pendingClick = true;
	}

	// held: the pointer (touch) is down; takesPress: the HUD manager gave this element a new press; releasedInside: the pointer was let go over the quad
	public void UpdatePressState(bool held, bool takesPress, bool releasedInside, Vector2 hudPosition, int touchId)
	{
		bool wasLocked = locked;
		// ClearPressState also clears the lock, so it is read into wasLocked first.
		ClearPressState();
		if (pendingClick)
		{
			pendingClick = false;
			pressDown = pressUp = pressUpAndFingerReleased = true;
			return;
		}
		// Once locked, the element stays activated while the pointer is held, even outside the
		// quad. pressDown is true only on the first frame.
		if (held && (wasLocked || takesPress))
		{
			activated = true;
			pressDown = !wasLocked;
			locked = true;
			lockedTouchId = touchId;
			// 0..1 across the quad from its left and bottom edges, beyond that outside it, and 0
			// for a zero size. Example: centre x 10, width 4, pointer at 11 gives (11-8)/4 = 0.75.
			relativeClickPosition = new Vector2(
				quad.width != 0f ? (hudPosition.x - (quad.center.x - quad.width * 0.5f)) / quad.width : 0f,
				quad.height != 0f ? (hudPosition.y - (quad.center.y - quad.height * 0.5f)) / quad.height : 0f);
		}
		else if (wasLocked)
		{
			// Reported for one frame only, since the lock has already been cleared.
			pressUp = true;
			pressUpAndFingerReleased = releasedInside;
		}
	}

	void ClearPressState()
	{
		pressDown = pressUp = pressUpAndFingerReleased = activated = false;
		locked = false;
	}

	public virtual void ForceSelectedClickMesh(bool force)
	{
	}

	// Focus navigation

	public virtual void OnFocus()
	{
	}

	public virtual void OnUnfocus()
	{
	}

	public virtual void OnTryToMoveFocus()
	{
	}

	public virtual void OnActivateNavigation()
	{
	}

	public virtual void OnDeactivateNavigation()
	{
	}

	public virtual void DoLeftIntroAction()
	{
		if (mLeftIntroElement != null)
		{
			mLeftIntroElement.DoClick(2);
		}
	}

	public virtual void DoRightIntroAction()
	{
		if (mRightIntroElement != null)
		{
			mRightIntroElement.DoClick(2);
		}
	}

	// The element the focus goes to in a direction, if it is on screen
	public VD_HudElement GetNeighbour(THudDirections direction)
	{
		VD_HudElement next = null;
		switch (direction)
		{
		case THudDirections.Left: next = mLeftHudElement; break;
		// Right falls back to the auxiliary link when the main one is off screen. The result must
		// itself be on screen.
		case THudDirections.Right: next = (mRightHudElement != null && mRightHudElement.isAddedToHudManager) ? mRightHudElement : mRightAuxHudElement; break;
		case THudDirections.Up: next = mUpHudElement; break;
		case THudDirections.Down: next = mDownHudElement; break;
		}
		return (next != null && next.isAddedToHudManager) ? next : null;
	}
}
