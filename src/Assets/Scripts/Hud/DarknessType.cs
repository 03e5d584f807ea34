/// <summary>
/// Two kinds of darkness: full, or translucid.
/// </summary>
public enum DarknessType
{
	FullDarkness,
	Translucid,
}
