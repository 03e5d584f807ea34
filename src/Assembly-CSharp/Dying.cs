/// <summary>
/// The way a logic dies, passed to KillIt; Vaccumore ignores it.
/// </summary>
public enum Dying
{
	Box,
	Normal,
	Smashed,
	Sucked
}
