using System.Xml;

public class VD_Profile
{
	public bool isEmpty;
	public bool isCorrupted;
	public string name;
	public int level;
	public int lastLevelPlayed;
	public float timePlayed;

	public Language selectedLanguage;
	public HudMode hudMode;
	public TerrainColor selectedBrushManagerColor;
	public bool challengeModeActivated;
	public bool newSongs;

	public float songVolume;
	public float fxVolume;
	public float voiceVolume;
	public float mouseSensibility;
	public float lWidth;
	public float lHeight;
	public bool lFullscreen;

	public int VaccumorePoints;
	public int ShyphonithPoints;
	public int CustodissPoints;
	public int CrawlaggarPoints;
	public int KlimethPoints;

	public string VaccumoreTrophy;
	public string ShyphonithTrophy;
	public string CustodissTrophy;
	public string CrawlaggarTrophy;
	public string KlimethTrophy;

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public void Reset(TerrainColor defaultBrushColor, bool hasSeenInternetLanguage)
	{
		throw new System.NotImplementedException();
	}

	public void SaveProfileStuff(XmlWriter writer, VD_GameWorldManager gameWorldManager)
	{
		throw new System.NotImplementedException();
	}

	public bool EventHappened(GameEvent e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetGameEventHappened(GameEvent e)
	{
		throw new System.NotImplementedException();
	}

	public bool RemoveEventHappened(GameEvent e)
	{
		throw new System.NotImplementedException();
	}

	public bool HasClearedLevelInChallengeMode(int level)
	{
		throw new System.NotImplementedException();
	}

	public bool SetClearedLevelInChallengeMode(int level)
	{
		throw new System.NotImplementedException();
	}

	public bool UnlockedMinigameHappened(UnlockedMinigames e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetUnlockedMinigameHappened(UnlockedMinigames e)
	{
		throw new System.NotImplementedException();
	}

	public bool RemoveUnlockedMinigameHappened(UnlockedMinigames e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnlockedMinigameCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetUnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		throw new System.NotImplementedException();
	}

	public bool RemoveUnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnlockedArtGalleryCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetUnviewedMinigame(ExtrasUnviewedMinigameEvents e)
	{
		throw new System.NotImplementedException();
	}

	public bool RemoveUnviewedMinigame(ExtrasUnviewedMinigameEvents e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnviewedMinigameCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e)
	{
		throw new System.NotImplementedException();
	}

	public bool RemoveUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnviewedArtGalleryCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnviewedSettingsHappened(SettingsUnviewedElements e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetUnviewedSettings(SettingsUnviewedElements e)
	{
		throw new System.NotImplementedException();
	}

	public bool RemoveUnviewedSettings(SettingsUnviewedElements e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnviewedSettingsCount()
	{
		throw new System.NotImplementedException();
	}
}
