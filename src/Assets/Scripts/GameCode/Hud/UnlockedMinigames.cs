/// <summary>
/// The minigames; SetArcadeGame parses a name into this index of arcadeMeshes.
/// </summary>
public enum UnlockedMinigames
{
	Crawlaggar,
	Custodiss,
	Shyphonith,
	Vaccumore
}
