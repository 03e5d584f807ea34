using UnityEngine;

// A HUD element drawn with a mesh: its size comes from the mesh bounds and its scale
public class VD_HudElementTextured : VD_HudElement
{
	public bool fixedScale;
	public bool hidden;
	public Vector2 meshDimensions;
	// set while the element is attached to a screen of the level instead of the HUD camera
	public GameObject screenToAttach;

	public override void Initialize()
	{
		// Measured with the current localScale, before base.Initialize records it as initialScale.
		meshDimensions = CalculateMeshDimensions();
		base.Initialize();
	}

	protected virtual Vector2 CalculateMeshDimensions()
	{
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if (meshFilter == null || meshFilter.sharedMesh == null)
		{
			return Vector2.zero;
		}
		Vector3 size = meshFilter.sharedMesh.bounds.size;
		Vector3 scale = transform.localScale;
		// Abs keeps a mirrored scale positive: bounds 2x1 with scale (-3,1) gives 6x1.
		return new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y));
	}

	protected override void SetPosition()
	{
		transform.position = AddAttachToScreenOffset(AlignedPosition(meshDimensions));
	}

	protected override void SetClickQuad()
	{
		quad = ClickQuad(meshDimensions);
	}

	// Places the element with a scale and a position relative to its aligned place
	public void CalculateTransforms(Vector3 scale, Vector3 relativePosition)
	{
		transform.localScale = new Vector3(initialScale.x * scale.x, initialScale.y * scale.y, initialScale.z * scale.z);
		// The size must follow the new scale before position and click quad, which both use it.
		meshDimensions = CalculateMeshDimensions();
		relativeElementPosition = relativePosition;
		SetRotation();
		SetPosition();
		SetClickQuad();
	}

	// Takes the current scale as the initial one and the current position as the offsets from the alignment point
	public void RecalculateInitialTransform()
	{
		initialScale = transform.localScale;
		positionOffsetX = transform.position.x;
		positionOffsetY = transform.position.y;
		meshDimensions = CalculateMeshDimensions();
		RecalculateHudQuad();
	}

	// An element attached to a screen moves with that screen relative to the camera
	protected Vector3 AddAttachToScreenOffset(Vector3 position)
	{
		if (screenToAttach != null)
		{
			// Only x and y follow the screen. VD_GameCamera.Instance must exist whenever
			// screenToAttach is set.
			Vector3 offset = screenToAttach.transform.position - VD_GameCamera.Instance.transform.position;
			position.x += offset.x;
			position.y += offset.y;
		}
		return position;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	protected bool IsEnabled()
	{
		return !disabled;
	}

	protected void Enable()
	{
		disabled = false;
		GetComponent<Renderer>().enabled = true;
	}

	protected void Disable()
	{
		// This leaves hidden unchanged and only stops input and drawing.
		disabled = true;
		GetComponent<Renderer>().enabled = false;
	}
}
