public enum PaletteState
{
	Idle,
}
