/// <summary>
/// No displacement of the screen centre, or one toward the start or end screen.
/// </summary>
public enum ScreenCenterDisplacement
{
	None,
	StartScreen,
	EndScreen,
}
