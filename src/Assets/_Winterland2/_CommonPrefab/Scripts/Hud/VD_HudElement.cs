using UnityEngine;

public class VD_HudElement : MonoBehaviour
{
	public enum THudDirections
	{
		Left,
		Right,
		Up
	}

	// Layout
	public HudAlignment alignment;
	public float positionOffsetX;
	public float positionOffsetY;
	public float zOrder;
	public Vector3 initialScale;
	public Vector3 relativeElementPosition;

	// Click area
	public bool isTouchable;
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

	public virtual void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Reset()
	{
		throw new System.NotImplementedException();
	}

	public bool IsInitialized()
	{
		return isInitialized;
	}

	public virtual void Update()
	{
		throw new System.NotImplementedException();
	}

	public virtual void LateUpdate()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Show()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Hide()
	{
		throw new System.NotImplementedException();
	}

	public virtual void ForceHide()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Sync(VD_HudElement hudElementToSyncFrom)
	{
		throw new System.NotImplementedException();
	}

	public virtual void SetHudMode(HudMode mode)
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnAddedToHudManager()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnRemovedFromHudManager()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnInitializeLevel()
	{
		throw new System.NotImplementedException();
	}

	public virtual void ApplyHudElementEffects()
	{
		throw new System.NotImplementedException();
	}

	public virtual void RecalculateTransforms()
	{
		throw new System.NotImplementedException();
	}

	protected void RecalculateHudQuad()
	{
		throw new System.NotImplementedException();
	}

	protected virtual void SetPosition()
	{
		throw new System.NotImplementedException();
	}

	protected virtual void SetRotation()
	{
		throw new System.NotImplementedException();
	}

	protected virtual void SetScale()
	{
		throw new System.NotImplementedException();
	}

	protected virtual void SetClickQuad()
	{
		throw new System.NotImplementedException();
	}

	// Input

	public bool isElementActivated()
	{
		throw new System.NotImplementedException();
	}

	public bool isElementPressDown()
	{
		throw new System.NotImplementedException();
	}

	public bool isElementPressUp()
	{
		throw new System.NotImplementedException();
	}

	public bool isElementPressUpAndFingerReleased()
	{
		throw new System.NotImplementedException();
	}

	public void DoClick(int clickType)
	{
		throw new System.NotImplementedException();
	}

	public virtual void ForceSelectedClickMesh(bool force)
	{
		throw new System.NotImplementedException();
	}

	// Focus navigation

	public virtual void OnFocus()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnUnfocus()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnTryToMoveFocus()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnActivateNavigation()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnDeactivateNavigation()
	{
		throw new System.NotImplementedException();
	}

	public virtual void DoLeftIntroAction()
	{
		throw new System.NotImplementedException();
	}

	public virtual void DoRightIntroAction()
	{
		throw new System.NotImplementedException();
	}
}
