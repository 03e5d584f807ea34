/// <summary>
/// Two palette states: idle or unfolded.
/// </summary>
public enum PaletteState
{
	Idle,
	Unfolded,
}
