using UnityEngine;

public class VD_HudElementTextured : VD_HudElement
{
	public bool fixedScale;
	public bool hidden;
	public Vector2 meshDimensions;

	protected virtual Vector2 CalculateMeshDimensions()
	{
		throw new System.NotImplementedException();
	}

	public void CalculateTransforms(Vector3 scale, Vector3 relativePosition)
	{
		throw new System.NotImplementedException();
	}

	public void RecalculateInitialTransform()
	{
		throw new System.NotImplementedException();
	}

	protected Vector3 AddAttachToScreenOffset(Vector3 position)
	{
		throw new System.NotImplementedException();
	}

	public bool IsHidden()
	{
		return hidden;
	}

	protected bool IsEnabled()
	{
		throw new System.NotImplementedException();
	}

	protected void Enable()
	{
		throw new System.NotImplementedException();
	}

	protected void Disable()
	{
		throw new System.NotImplementedException();
	}
}
