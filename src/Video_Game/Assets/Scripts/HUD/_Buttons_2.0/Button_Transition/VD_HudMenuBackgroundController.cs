using UnityEngine;

public class VD_HudMenuBackgroundController : MonoBehaviour
{
	public float defaultTransitionTime;

	public BackgroundMoveDirection GetBackgroundMoveDirection()
	{
		throw new System.NotImplementedException();
	}

	public float CalculateTransitionTimeToReturnToCenter()
	{
		throw new System.NotImplementedException();
	}

	public void MoveToCenter(bool force, TransitionInfo info, float time)
	{
		throw new System.NotImplementedException();
	}

	public void MoveToLeft(bool force, float time)
	{
		throw new System.NotImplementedException();
	}

	public void MoveToRight(bool force, float time)
	{
		throw new System.NotImplementedException();
	}
}
