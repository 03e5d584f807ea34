/// <summary>
/// One unviewed event per minigame, in the same order as UnlockedMinigames.
/// </summary>
public enum ExtrasUnviewedMinigameEvents
{
	Crawlaggar,
	Custodiss,
	Shyphonith,
	Vaccumore
}
