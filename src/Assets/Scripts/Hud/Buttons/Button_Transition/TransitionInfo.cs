/// <summary>
/// A single value, Complete, taken by the background controller's MoveToCenter.
/// </summary>
public enum TransitionInfo
{
	Complete,
}
