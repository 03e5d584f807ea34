/// <summary>
/// Five tuning numbers, serializable so Unity saves them and shows them in the Inspector.
/// </summary>
[System.Serializable]
public class VD_HudLightSparkElementParameters
{
	public float rotationSpeed;
	public float baseScale;
	public float scalingTransitionSpeedShow;
	public float scalingTransitionSpeedHide;
	public float autoScalingAmount;
}
