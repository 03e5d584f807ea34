/// <summary>
/// NormalMode has the same value as Normal, so the two compare equal.
/// </summary>
public enum LevelFlags
{
	AfterTutorial,
	Challenge,
	Normal,
	NormalMode = Normal
}
