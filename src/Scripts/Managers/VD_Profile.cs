/*
 * Holds one save slot: name, progress, settings, points and a trophy string per boss, and seven
 * lists of flags. Initialize creates the lists and must run before Reset, SaveProfileStuff or any
 * list method, all of which use them. Reset puts the slot back to defaults and empties the lists,
 * and SaveProfileStuff writes every field as an XML element. The Set, Remove and query methods
 * treat each list as a set: a value is either in it once or not at all.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// One profile slot: the player's name, settings and progress, as VD_ProfileManager loads and saves it
public class VD_Profile
{
	/// <summary>
	/// isEmpty and isCorrupted are set only by Reset here, which marks the slot empty and not
	/// corrupted.
	/// </summary>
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

	private List<GameEvent> events;
	private List<UnlockedMinigames> unlockedMinigames;
	private List<UnlockedArtGallery> unlockedArtGallery;
	private List<ExtrasUnviewedMinigameEvents> unviewedMinigames;
	private List<ExtrasUnviewedArtGalleryEvents> unviewedArtGallery;
	private List<SettingsUnviewedElements> unviewedSettings;
	private List<int> challengeLevelsCleared;

	/// <summary>
	/// Without this call the lists stay null, and Reset's Clear calls or any accessor would throw
	/// NullReferenceException.
	/// </summary>
	public void Initialize()
	{
		events = new List<GameEvent>();
		unlockedMinigames = new List<UnlockedMinigames>();
		unlockedArtGallery = new List<UnlockedArtGallery>();
		unviewedMinigames = new List<ExtrasUnviewedMinigameEvents>();
		unviewedArtGallery = new List<ExtrasUnviewedArtGalleryEvents>();
		unviewedSettings = new List<SettingsUnviewedElements>();
		challengeLevelsCleared = new List<int>();
	}

	// An empty slot with the default settings; a player who has seen the Internet language already won't get its NEW badge again
	public void Reset(TerrainColor defaultBrushColor, bool hasSeenInternetLanguage)
	{
		isEmpty = true;
		isCorrupted = false;
		name = "EMPTY";
		level = 0;
		lastLevelPlayed = 0;
		timePlayed = 0f;
		selectedLanguage = Language.English;
		hudMode = HudMode.Slide;
		selectedBrushManagerColor = defaultBrushColor;
		challengeModeActivated = false;
		newSongs = true;
		// Every volume starts at 1 and mouse sensitivity at 0.5.
		songVolume = fxVolume = voiceVolume = 1f;
		mouseSensibility = 0.5f;
		// The stored resolution defaults to the screen size at the moment Reset runs, not to a
		// fixed value.
		lWidth = Screen.width;
		lHeight = Screen.height;
		lFullscreen = true;
		// Chained assignment sets all five bosses to 0 points and, on the next line, to the trophy
		// string "A".
		VaccumorePoints = ShyphonithPoints = CustodissPoints = CrawlaggarPoints = KlimethPoints = 0;
		VaccumoreTrophy = ShyphonithTrophy = CustodissTrophy = CrawlaggarTrophy = KlimethTrophy = "A";
		// Clear keeps the list objects Initialize made, so this depends on Initialize having run.
		events.Clear();
		unlockedMinigames.Clear();
		unlockedArtGallery.Clear();
		unviewedMinigames.Clear();
		unviewedArtGallery.Clear();
		unviewedSettings.Clear();
		challengeLevelsCleared.Clear();
		// The event is added after the Clear above, so a wiped slot keeps only this one event;
		// moving it before the Clear would lose it.
		if (hasSeenInternetLanguage)
		{
			events.Add(GameEvent.TriedInternetLanguage);
		}
	}

	// Writes the elements VD_ProfileManager.LoadProfile reads back
	public void SaveProfileStuff(XmlWriter writer, VD_GameWorldManager gameWorldManager)
	{
		// Element order here does not need to match any field order, but the element names must
		// match what the loader looks for.
		writer.WriteElementString("name", name);
		// Each list entry becomes its own element with the same name, e.g. two events give two
		// "event" elements; enums are written by name through ToString.
		foreach (GameEvent e in events) writer.WriteElementString("event", e.ToString());
		foreach (UnlockedMinigames e in unlockedMinigames) writer.WriteElementString("unlocked_minigame", e.ToString());
		foreach (UnlockedArtGallery e in unlockedArtGallery) writer.WriteElementString("unlocked_artgallery", e.ToString());
		foreach (ExtrasUnviewedMinigameEvents e in unviewedMinigames) writer.WriteElementString("unviewed_minigame", e.ToString());
		foreach (ExtrasUnviewedArtGalleryEvents e in unviewedArtGallery) writer.WriteElementString("unviewed_artgallery", e.ToString());
		foreach (SettingsUnviewedElements e in unviewedSettings) writer.WriteElementString("unviewed_settings", e.ToString());
		// Challenge levels are written as their integer numbers, one "challengelevelcleared"
		// element each.
		foreach (int l in challengeLevelsCleared) writer.WriteElementString("challengelevelcleared", l.ToString());
		writer.WriteElementString("language", selectedLanguage.ToString());
		writer.WriteElementString("newsongs", newSongs.ToString());
		writer.WriteElementString("hudmode", hudMode.ToString());
		writer.WriteElementString("fxvolume", fxVolume.ToString());
		writer.WriteElementString("voicevolume", voiceVolume.ToString());
		writer.WriteElementString("songvolume", songVolume.ToString());
		writer.WriteElementString("mouse_sensibility", mouseSensibility.ToString());
		writer.WriteElementString("level", level.ToString());
		writer.WriteElementString("lastlevelplayed", lastLevelPlayed.ToString());
		writer.WriteElementString("width", lWidth.ToString());
		writer.WriteElementString("height", lHeight.ToString());
		writer.WriteElementString("fullscreen", lFullscreen.ToString());
		writer.WriteElementString("challengemodeactivated", challengeModeActivated.ToString());
		writer.WriteElementString("timeplayed", timePlayed.ToString());
		writer.WriteElementString("selectedbrushmanagercolor", selectedBrushManagerColor.ToString());
		// Each boss gets a points element followed by a trophy element named with the suffix
		// "Trophy".
		writer.WriteElementString("crawlaggar", CrawlaggarPoints.ToString());
		writer.WriteElementString("crawlaggarTrophy", CrawlaggarTrophy);
		writer.WriteElementString("vaccumore", VaccumorePoints.ToString());
		writer.WriteElementString("vaccumoreTrophy", VaccumoreTrophy);
		writer.WriteElementString("shyphonith", ShyphonithPoints.ToString());
		writer.WriteElementString("shyphonithTrophy", ShyphonithTrophy);
		writer.WriteElementString("klimeth", KlimethPoints.ToString());
		writer.WriteElementString("klimethTrophy", KlimethTrophy);
		writer.WriteElementString("custodiss", CustodissPoints.ToString());
		writer.WriteElementString("custodissTrophy", CustodissTrophy);
	}

	// Set... adds and says whether it was new; Remove... says whether it was there
	static bool Add<T>(List<T> list, T e)
	{
		if (list.Contains(e))
		{
			return false;
		}
		list.Add(e);
		return true;
	}

	/// <summary>
	/// Reading, setting and removing a flag share the same list, so a Remove undoes a Set
	/// completely.
	/// </summary>
	public bool EventHappened(GameEvent e) { return events.Contains(e); }
	public bool SetGameEventHappened(GameEvent e) { return Add(events, e); }
	/// <summary>
	/// List.Remove drops the first match and reports whether one was found; because Add never
	/// stores duplicates, one call is enough to clear the flag.
	/// </summary>
	public bool RemoveEventHappened(GameEvent e) { return events.Remove(e); }

	public bool HasClearedLevelInChallengeMode(int level) { return challengeLevelsCleared.Contains(level); }
	/// <summary>
	/// Cleared challenge levels have no Remove method in this class; the Clear in Reset empties
	/// them.
	/// </summary>
	public bool SetClearedLevelInChallengeMode(int level) { return Add(challengeLevelsCleared, level); }

	public bool UnlockedMinigameHappened(UnlockedMinigames e) { return unlockedMinigames.Contains(e); }
	public bool SetUnlockedMinigameHappened(UnlockedMinigames e) { return Add(unlockedMinigames, e); }
	public bool RemoveUnlockedMinigameHappened(UnlockedMinigames e) { return unlockedMinigames.Remove(e); }
	/// <summary>
	/// The count equals the number of distinct values set, e.g. two different unlocks give 2, and
	/// setting one of them again leaves 2.
	/// </summary>
	public int GetUnlockedMinigameCount() { return unlockedMinigames.Count; }

	public bool UnlockedArtGalleryHappened(UnlockedArtGallery e) { return unlockedArtGallery.Contains(e); }
	public bool SetUnlockedArtGalleryHappened(UnlockedArtGallery e) { return Add(unlockedArtGallery, e); }
	public bool RemoveUnlockedArtGalleryHappened(UnlockedArtGallery e) { return unlockedArtGallery.Remove(e); }
	public int GetUnlockedArtGalleryCount() { return unlockedArtGallery.Count; }

	public bool UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e) { return unviewedMinigames.Contains(e); }
	public bool SetUnviewedMinigame(ExtrasUnviewedMinigameEvents e) { return Add(unviewedMinigames, e); }
	public bool RemoveUnviewedMinigame(ExtrasUnviewedMinigameEvents e) { return unviewedMinigames.Remove(e); }
	public int GetUnviewedMinigameCount() { return unviewedMinigames.Count; }

	public bool UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e) { return unviewedArtGallery.Contains(e); }
	public bool SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e) { return Add(unviewedArtGallery, e); }
	public bool RemoveUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e) { return unviewedArtGallery.Remove(e); }
	public int GetUnviewedArtGalleryCount() { return unviewedArtGallery.Count; }

	public bool UnviewedSettingsHappened(SettingsUnviewedElements e) { return unviewedSettings.Contains(e); }
	public bool SetUnviewedSettings(SettingsUnviewedElements e) { return Add(unviewedSettings, e); }
	public bool RemoveUnviewedSettings(SettingsUnviewedElements e) { return unviewedSettings.Remove(e); }
	public int GetUnviewedSettingsCount() { return unviewedSettings.Count; }
}
