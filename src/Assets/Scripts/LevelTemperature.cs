/// <summary>
/// Declares no members, so only casts give it values.
/// </summary>
public enum LevelTemperature
{
}
