/// <summary>
/// Five placements: the four corners and the centre.
/// </summary>
public enum HudAlignment
{
	BottomLeft,
	BottomRight,
	Center,
	TopLeft,
	TopRight
}
