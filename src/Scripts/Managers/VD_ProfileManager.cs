/*
 * Keeps a fixed number of save slots in memory and mirrors each one to two XML files on disk. Two
 * copies of a shared metadata file record the selected slot and some global settings. Initialize
 * loads every slot, reads the metadata, and pushes the chosen slot's settings into the text, HUD,
 * audio, input, menu, brush and screen managers. Most progress changes only mark a deferred save;
 * SaveIfNeeded later does the write, first copying the live manager settings back into the
 * profile. Reading tries copy 0 and falls back to copy 1 when copy 0 is judged corrupted. Writing
 * produces plain XML and, when EncryptData is set, rewrites it as Rijndael-encrypted Base64 text
 * inside the root element.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Collections.Generic;

using UnityEngine;

// classe VD_ProfileManager
public class VD_ProfileManager : VD_Manager
{
	/// <summary>
	/// Set in Awake, and other code reaches the manager through it, so it is null until this
	/// component has woken.
	/// </summary>
	public static VD_ProfileManager Instance;

	/// <summary>
	/// Read once in Initialize to size the profiles array. Slots are numbered 0 to numProfiles - 1
	/// and those numbers are part of the save file names, so changing this value later does not
	/// resize the loaded array.
	/// </summary>
	public int numProfiles = 5;
	public int maxProfileNameCharacters = 15;

	/// <summary>
	/// A new profile whose name equals this string exactly, while gameWorldManager.allowCheats is
	/// set, is created at level 600 and makes IsLEscum return true.
	/// </summary>
	public string unlockAllLevelsCode = "L\'ESCUM!";

	/// <summary>
	/// Index into profiles of the active slot. It is written to and read from the metadata files,
	/// and it is the slot every parameterless accessor works on.
	/// </summary>
	private int selectedProfile;

	/// <summary>
	/// Global flag kept in the metadata file, not in any profile. When the metadata stores false,
	/// loading forces newSongs on for the selected profile.
	/// </summary>
	private bool unlockedOldSongs = false;

	/// <summary>
	/// Directory prefix, ending in a slash, for every save file name. SetPath fills it during
	/// Initialize, so file names built before then lack the directory.
	/// </summary>
	private string profilesPath;
	private long minimumSpace;

	/// <summary>
	/// One entry per slot, created and filled in Initialize. Every slot index passed to the public
	/// methods is used directly as an index into this array.
	/// </summary>
	private VD_Profile[] profiles;

	/// <summary>
	/// Cached singletons read in Initialize. The settings they hold are the live values:
	/// SetSelectedProfile overwrites them from a profile, and SaveForReal copies them back into
	/// one.
	/// </summary>
	private VD_TextManager textManager;
	private VD_HudManager hudManager;
	private VD_AudioManager audioManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_BrushManager brushManager;
	private VD_MenuManager menuManager;
	private VD_InputManager inputmanager;

	/// <summary>
	/// Set when LoadMetaProfileData found no copy 0 metadata file and wrote fresh copies from the
	/// current state. Only Initialize clears it again.
	/// </summary>
	public bool hasCreatedMetaprofileData;
	/// <summary>
	/// This class only restores this flag from the metadata and writes it back with each metadata
	/// save.
	/// </summary>
	public bool hasSelectedDefaultLanguage;

	/// <summary>
	/// Language read from the metadata's defaultlanguage element. CreateProfile falls back to it
	/// when the Internet language is selected but not yet unlocked.
	/// </summary>
	private Language defaultLanguge;

	/// <summary>
	/// When set, both loaders pass the file through DecryptXML first. DecryptXML returns a root
	/// with several children unchanged, so plain files still load with this flag on.
	/// </summary>
	public bool DecryptData = true;
	/// <summary>
	/// When set, each file is reopened right after it is written and its root content is replaced
	/// with cipher text.
	/// </summary>
	public bool EncryptData = true;

	private bool doFlushQuota;
	/// <summary>
	/// Pending-save flag and its target slot. SaveGame only records them and SaveIfNeeded does the
	/// write. A second SaveGame before the flush replaces the target, so SaveGame(1) followed by
	/// SaveGame(2) writes only slot 2.
	/// </summary>
	private bool doSaveGame;
	/// <summary>
	/// Pending flag for both metadata copies. The parameterless SaveMetaProfileData sets it, and it
	/// is cleared once SaveMetaProfileDataForReal has written them.
	/// </summary>
	private bool hasToSaveMetaprofileData;
	private int profileToSave;

	private void Awake()
	{
		// Only the singleton is set here. References to the other managers wait for Initialize,
		// which reads their Instance fields.
		Instance = this;
	}

	public void SetUnlockedOldSongs()
	{
		// The flag is not written here; it reaches disk with the next metadata write.
		unlockedOldSongs = true;
	}

	public bool GetUnlockedOldSongs()
	{
		return unlockedOldSongs;
	}

	/// <summary>
	/// Every save and metadata file is placed directly in Unity's persistentDataPath.
	/// </summary>
	private void SetPath()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
		{
			profilesPath = Application.persistentDataPath + "/";
		}
		else
		{
			profilesPath = Application.persistentDataPath + "/";
		}
	}

	/// <summary>
	/// Order matters here. Manager references and the path must exist before loading, because
	/// LoadProfile resets profiles with brushManager's default color and builds file names from
	/// profilesPath. The metadata is read last, inside InitSelectedProfile, so it can choose among
	/// slots that are already loaded.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		hasCreatedMetaprofileData = false;
		hasSelectedDefaultLanguage = false;
		doSaveGame = false;
		doFlushQuota = false;
		hasToSaveMetaprofileData = false;

		textManager = VD_TextManager.Instance;
		hudManager = VD_HudManager.Instance;
		audioManager = VD_AudioManager.Instance;
		brushManager = VD_BrushManager.Instance;
		gameWorldManager = VD_GameWorldManager.Instance;
		menuManager = VD_MenuManager.Instance;
		inputmanager = VD_InputManager.Instance;

		SetPath();

		// Allocated fresh on every Initialize, so any in-memory state from an earlier call is
		// discarded.
		profiles = new VD_Profile[numProfiles];

		// Every entry is created and initialised before any is reset, so HasSeenInternetLanguage
		// in the next loop finds every entry allocated.
		for (int i=0; i < profiles.Length; i++)
		{
			profiles[i] = new VD_Profile();
			profiles[i].Initialize();
		}

		// Each slot is reset before loading so that a missing file leaves default values.
		// HasSeenInternetLanguage is evaluated as the loop goes, so when slot i is reset, slots
		// after it have not been read from disk yet. The bool returned by LoadProfile is ignored;
		// corruption is kept in the profile's isCorrupted flag instead.
		for(int i=0; i < profiles.Length; i++)
        {
			profiles[i].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
			LoadProfile(i,true);
        }

		InitSelectedProfile();
	}

	/// <summary>
	/// Starts at slot 0, lets the metadata override it, then falls back if that slot is unusable.
	/// For example, if the metadata names slot 3, slot 3 is corrupted and slot 1 is fine, slot 1 is
	/// selected and both metadata copies are written at once. If no slot is usable, the first empty
	/// slot (or slot 0) is reset, and selectedProfile keeps the value from the metadata.
	/// </summary>
	private void InitSelectedProfile()
	{
		selectedProfile = 0;

		LoadMetaProfileData();

		if (profiles[selectedProfile].isEmpty || profiles[selectedProfile].isCorrupted)
		{
			bool found = SelectNonEmptyNorCorruptedProfile();
			if(!found)
            {
				int numberOfNewSlot = FindEmptySlotOrReturnFirstSlot();
				profiles[numberOfNewSlot].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
			}
		}

		// Passing false avoids a second metadata write here; the fallback above has already
		// written the metadata when it changed the selection.
		SetSelectedProfile(selectedProfile,false);
	}

	/// <summary>
	/// True when any non-empty slot has the TriedInternetLanguage event. The result is passed to
	/// every Reset of a profile.
	/// </summary>
	private bool HasSeenInternetLanguage()
	{
		for (int i = 0; i < profiles.Length; i++)
		{
			if (!profiles[i].isEmpty && profiles[i].EventHappened(GameEvent.TriedInternetLanguage))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the lowest empty slot, or 0 when every slot is occupied, in which case the caller
	/// resets slot 0.
	/// </summary>
	private int FindEmptySlotOrReturnFirstSlot()
    {
		for(int i=0; i < profiles.Length;i++)
        {
			if(profiles[i].isEmpty)
            {
				return i;
            }
        }

		return 0;
    }

	/// <summary>
	/// Selects the lowest slot that is neither empty nor corrupted and writes both metadata copies
	/// immediately, not through the deferred flag. The loop condition stops at the first match.
	/// When nothing matches, selectedProfile is left unchanged and nothing is written.
	/// </summary>
	private bool SelectNonEmptyNorCorruptedProfile()
    {
		bool found = false;
		for (int i = 0; i < profiles.Length && !found; i++)
		{
			if (!profiles[i].isEmpty && !profiles[i].isCorrupted)
			{
				found = true;
				selectedProfile = i;
				SaveMetaProfileData(0);
				SaveMetaProfileData(1);
			}
		}

		return found;
	}

	/// <summary>
	/// Derives achievements from events held by gameWorldManager and from the selected profile's
	/// highest stored level. It keeps no record of what was already granted, so each call passes
	/// every earned achievement to SetAchievement again.
	/// </summary>
	private void CheckForAchievements()
    {
	    if ((gameWorldManager.EventHappened(GameEvent.GetRedColor) && gameWorldManager.EventHappened(GameEvent.GetBlueColor) && gameWorldManager.EventHappened(GameEvent.GetYellowColor) && gameWorldManager.EventHappened(GameEvent.GetGreenColor) && gameWorldManager.EventHappened(GameEvent.GetBrownColor)))
		{
			gameWorldManager.SetAchievement(Achievements.MASTER_OF_COLORS);
		}

		if (gameWorldManager.EventHappened(GameEvent.GameCleared))
		{
			gameWorldManager.SetAchievement(Achievements.BEAT_STORY);
		}

	    if (gameWorldManager.EventHappened(GameEvent.GameClearedInChallengeMode))
	    {
			gameWorldManager.SetAchievement(Achievements.BEAT_VOID);
		}

		// The level lists below are numbered chapter × 100 + index, so these thresholds mark
		// reaching a chapter. A stored level of 350 grants YOU_ARE_BORN, CHAPTER_1_NORMAL and
		// CHAPTER_2_NORMAL.
		if (GetSelectedProfileLevel() >= 100)
        {
			gameWorldManager.SetAchievement(Achievements.YOU_ARE_BORN);
		}

		if (GetSelectedProfileLevel() >= 200)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_1_NORMAL);
		}

		if (GetSelectedProfileLevel() >= 300)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_2_NORMAL);
		}

		if (GetSelectedProfileLevel() >= 400)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_3_NORMAL);
		}

		if (GetSelectedProfileLevel() >= 500)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_4_NORMAL);
		}

		// Level 600 also grants BEAT_STORY, in addition to the GameCleared check above.
		if (GetSelectedProfileLevel() >= 600)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_5_NORMAL);
			gameWorldManager.SetAchievement(Achievements.BEAT_STORY);
		}

		// A void chapter needs every listed level cleared in challenge mode. The loop ends at the
		// first uncleared level: if 104 is missing, the flag stays false and 105 to 109 are not
		// checked. Chapter 1 lists nine levels and the later chapters list eight.
		int[] levelsToCheckInChapter1Void = new int[] { 101, 102, 103, 104, 105, 106, 107, 108, 109 };
		bool chapter1Void = true;
		for (int i = 0; i < levelsToCheckInChapter1Void.Length && chapter1Void; i++)
		{
			chapter1Void = HasClearedLevelInChallengeMode(levelsToCheckInChapter1Void[i]);
		}
		if (chapter1Void)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_1_VOID);
		}

		int[] levelsToCheckInChapter2Void = new int[] { 201, 202, 203, 204, 205, 206, 207, 208 };
		bool chapter2Void = true;
		for (int i = 0; i < levelsToCheckInChapter2Void.Length && chapter2Void; i++)
		{
			chapter2Void = HasClearedLevelInChallengeMode(levelsToCheckInChapter2Void[i]);
		}
		if (chapter2Void)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_2_VOID);
		}

		int[] levelsToCheckInChapter3Void = new int[] { 301, 302, 303, 304, 305, 306, 307, 308 };
		bool chapter3Void = true;
		for (int i = 0; i < levelsToCheckInChapter3Void.Length && chapter3Void; i++)
		{
			chapter3Void = HasClearedLevelInChallengeMode(levelsToCheckInChapter3Void[i]);
		}
		if (chapter3Void)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_3_VOID);
		}

		int[] levelsToCheckInChapter4Void = new int[] { 401, 402, 403, 404, 405, 406, 407, 408 };
		bool chapter4Void = true;
		for (int i = 0; i < levelsToCheckInChapter4Void.Length && chapter4Void; i++)
		{
			chapter4Void = HasClearedLevelInChallengeMode(levelsToCheckInChapter4Void[i]);
		}
		if (chapter4Void)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_4_VOID);
		}

		int[] levelsToCheckInChapter5Void = new int[] { 501, 502, 503, 504, 505, 506, 507, 508 };
		bool chapter5Void = true;
		for (int i = 0; i < levelsToCheckInChapter5Void.Length && chapter5Void; i++)
		{
			chapter5Void = HasClearedLevelInChallengeMode(levelsToCheckInChapter5Void[i]);
		}
		if (chapter5Void)
		{
			gameWorldManager.SetAchievement(Achievements.CHAPTER_5_VOID);
		}

		// BEAT_VOID is granted either by the GameClearedInChallengeMode event above or when all
		// five chapter-void unlock events are present.
		if (
			gameWorldManager.EventHappened(GameEvent.UnlockAchievement_CHAPTER_1_VOID) &&
			gameWorldManager.EventHappened(GameEvent.UnlockAchievement_CHAPTER_2_VOID) &&
			gameWorldManager.EventHappened(GameEvent.UnlockAchievement_CHAPTER_3_VOID) &&
			gameWorldManager.EventHappened(GameEvent.UnlockAchievement_CHAPTER_4_VOID) &&
			gameWorldManager.EventHappened(GameEvent.UnlockAchievement_CHAPTER_5_VOID)
		)
		{
			gameWorldManager.SetAchievement(Achievements.BEAT_VOID);
		}
	}
	
	/// <summary>
	/// Tests every entry of gameWorldManager.levelNumbers except the last inside the loop, then the
	/// last one afterwards. With five level numbers, indices 0 to 3 are tested. If all pass, the
	/// loop leaves the index at 4, the all-but-last event is set, and index 4 decides
	/// GameClearedInChallengeMode. A failed level stops the loop and sets neither event.
	/// </summary>
	private void CheckClearedInChallengeModeGameEvents()
	{
		bool hasClearedAllLevels = true;
		int indexLevelNumbers = 0;
		for (; indexLevelNumbers < (gameWorldManager.levelNumbers.Length - 1) && hasClearedAllLevels; indexLevelNumbers++)
		{
			hasClearedAllLevels = HasClearedLevelInChallengeMode(gameWorldManager.levelNumbers[indexLevelNumbers]);
		}

		if (hasClearedAllLevels)
		{
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedAllLevelsInChallengeModeExceptLast);
			if (HasClearedLevelInChallengeMode(gameWorldManager.levelNumbers[indexLevelNumbers]))
			{
				gameWorldManager.SetGameEventHappened(GameEvent.GameClearedInChallengeMode);
			}
		}
	}

	/// <summary>
	/// Saves and rechecks the challenge events only when the profile reports a change. Clearing an
	/// already cleared level returns false and writes nothing.
	/// </summary>
	public bool SetClearedLevelInChallengeMode(int level)
	{
		if (profiles[selectedProfile].SetClearedLevelInChallengeMode(level))
		{
			CheckClearedInChallengeModeGameEvents();
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	public bool HasClearedLevelInChallengeMode(int profileNumber, int levelNumber)
	{
		return profiles[profileNumber].HasClearedLevelInChallengeMode(levelNumber);
	}

	public bool HasClearedLevelInChallengeMode(int levelNumber)
	{
		return profiles[selectedProfile].HasClearedLevelInChallengeMode(levelNumber);
	}

	/// <summary>
	/// The single-argument forms work on the selected slot; the two-argument forms use the given
	/// slot index directly.
	/// </summary>
	public bool EventHappened(GameEvent e)
	{
		return profiles[selectedProfile].EventHappened(e);
	}

	public bool EventHappened(int profileNumber,GameEvent e)
	{
		return profiles[profileNumber].EventHappened(e);
	}

	/// <summary>
	/// Removal only changes memory; it reaches disk with the next save of that slot.
	/// </summary>
	public bool RemoveEventHappened(GameEvent e)
	{
		return RemoveEventHappened(selectedProfile, e);
	}

	public bool RemoveEventHappened(int profileNumber, GameEvent e)
	{
		return profiles[profileNumber].RemoveEventHappened(e);
	}

	public bool SetGameEventHappened(GameEvent e)
	{
		return SetGameEventHappened(selectedProfile, e);
	}

	/// <summary>
	/// A save is requested only when the profile reports the event as new, so repeating an event
	/// marks no save. The save targets the given slot and replaces any earlier pending target.
	/// </summary>
	public bool SetGameEventHappened(int profileNumber, GameEvent e)
	{
		if (profiles[profileNumber].SetGameEventHappened(e))
		{
			SaveGame(profileNumber);
			return true;
		}

		return false;
	}

	public bool UnlockedMinigameHappened(UnlockedMinigames e)
	{
		return profiles[selectedProfile].UnlockedMinigameHappened(e);
	}

	/// <summary>
	/// The Set methods for unlocks and unviewed markers all follow this pattern: change the
	/// selected profile, then mark a deferred save only if the profile reports a change.
	/// </summary>
	public bool SetUnlockedMinigameHappened(UnlockedMinigames e)
	{
		if (profiles[selectedProfile].SetUnlockedMinigameHappened(e))
		{
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Requests no save, so the removal reaches disk only with a later save of the selected slot.
	/// </summary>
	public bool RemoveUnlockedMinigameHappened(UnlockedMinigames e)
	{
		return profiles[selectedProfile].RemoveUnlockedMinigameHappened(e);
	}

	public int GetUnlockedMinigameCount()
	{
		return profiles[selectedProfile].GetUnlockedMinigameCount();
	}

	public bool UnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		return profiles[selectedProfile].UnlockedArtGalleryHappened(e);
	}

	public bool SetUnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		if (profiles[selectedProfile].SetUnlockedArtGalleryHappened(e))
		{
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike the other Remove methods here, this one requests a save when something was removed.
	/// </summary>
	public bool RemoveUnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		if (profiles[selectedProfile].RemoveUnlockedArtGalleryHappened(e))
		{
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	public int GetUnlockedArtGalleryCount()
	{
		return profiles[selectedProfile].GetUnlockedArtGalleryCount();
	}

	public bool UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		return profiles[selectedProfile].UnviewedMinigameHappened(e);
	}

	public bool SetUnviewedMinigame(ExtrasUnviewedMinigameEvents e)
	{
		if (profiles[selectedProfile].SetUnviewedMinigame(e))
		{
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	public bool RemoveUnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		return profiles[selectedProfile].RemoveUnviewedMinigame(e);
	}

	public int GetUnviewedMinigameCount()
	{
		return profiles[selectedProfile].GetUnviewedMinigameCount();
	}

	public bool UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		return profiles[selectedProfile].UnviewedArtGalleryHappened(e);
	}

	public bool SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e)
	{
		if (profiles[selectedProfile].SetUnviewedArtGallery(e))
		{
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	public bool RemoveUnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		return profiles[selectedProfile].RemoveUnviewedArtGallery(e);
	}

	public int GetUnviewedArtGalleryCount()
	{
		return profiles[selectedProfile].GetUnviewedArtGalleryCount();
	}

	public bool UnviewedSettingsHappened(SettingsUnviewedElements e)
	{
		return profiles[selectedProfile].UnviewedSettingsHappened(e);
	}

	public bool SetUnviewedSettings(SettingsUnviewedElements e)
	{
		if (profiles[selectedProfile].SetUnviewedSettings(e))
		{
			SaveGame(selectedProfile);
			return true;
		}

		return false;
	}

	public bool RemoveUnviewedSettings(SettingsUnviewedElements e)
	{
		return profiles[selectedProfile].RemoveUnviewedSettings(e);
	}

	/// <summary>
	/// Adds one pending marker for the Internet language when it is unlocked globally and this
	/// profile has not tried it yet. With two stored markers, the language unlocked and no
	/// TriedInternetLanguage event, the result is 3.
	/// </summary>
	public int GetUnviewedSettingsCount()
	{
		if (profiles[selectedProfile].EventHappened(GameEvent.TriedInternetLanguage) || !textManager.HasUnlockedInternetLanguage())
		{
			return profiles[selectedProfile].GetUnviewedSettingsCount();
		}
		else
		{
			return profiles[selectedProfile].GetUnviewedSettingsCount() + 1;
		}
	}

	/// <summary>
	/// Resets every other slot in memory only; their files stay on disk. Until those slots are
	/// loaded again, their in-memory name and flags are whatever Reset leaves.
	/// </summary>
	public void UnloadAllProfilesExceptSelected()
	{
		for (int i = 0; i < profiles.Length; i++)
		{
			if (selectedProfile != i)
			{
				profiles[i].Reset(brushManager.defaultBrushColor,HasSeenInternetLanguage());
			}
		}
	}

	public void CheckColorEventsClearedLevelsAndGetColors()
	{
		CheckColorEventsClearedLevelsAndGetColors(selectedProfile);
	}

	/// <summary>
	/// Removes each color event whose matching tutorial-clear event is missing, so a color only
	/// counts once its tutorial level was cleared. For the selected slot, it also moves the brush
	/// back to the default color when the brush is on a color just removed. The blue check covers
	/// both the blue and eraser events and tests the brush for Black. It runs after each profile
	/// load and always ends by resetting the brush manager's added palette colors.
	/// </summary>
	private void CheckColorEventsClearedLevelsAndGetColors(int profileSlot)
	{
		if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithBlueTutorial))
		{
			RemoveEventHappened(profileSlot, GameEvent.GetBlueColor);
			RemoveEventHappened(profileSlot, GameEvent.GetEraserColor);
			if (selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
			{
				brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
			}
		}

		if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithGreenTutorial))
		{
			RemoveEventHappened(profileSlot, GameEvent.GetGreenColor);
			if (selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Green)
			{
				brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
			}
		}
		if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithBrownTutorial))
		{
			RemoveEventHappened(profileSlot, GameEvent.GetBrownColor);
			if (selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Brown)
			{
				brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
			}
		}
		if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithRedTutorial))
		{
			RemoveEventHappened(profileSlot, GameEvent.GetRedColor);
			if (selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Red)
			{
				brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
			}
		}
		if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithYellowTutorial))
		{
			RemoveEventHappened(profileSlot, GameEvent.GetYellowColor);
			if (selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Yellow)
			{
				brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
			}
		}
		// A missing eraser tutorial clear removes HasDoneEraserTutorial rather than a color, so
		// the brush is not touched.
		if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithEraserTutorial))
		{
			RemoveEventHappened(profileSlot, GameEvent.HasDoneEraserTutorial);
		}

		brushManager.ResetAddedPaletteColors();
	}

	public void Reset()
	{
	}

	public bool SelectedProfileIsEmptyOrCorrupted()
	{
		return (profiles[selectedProfile].isEmpty || profiles[selectedProfile].isCorrupted);
	}

	/// <summary>
	/// Stops at the first usable slot. With zero slots it returns true.
	/// </summary>
	public bool AllProfilesAreEmptyOrCorrupted()
	{
		bool isAllOfThemEmptyOrCorrupted = true;
		for (int i = 0; i < profiles.Length && isAllOfThemEmptyOrCorrupted; i++)
		{
			isAllOfThemEmptyOrCorrupted = (profiles[i].isEmpty || profiles[i].isCorrupted);
		}

		return isAllOfThemEmptyOrCorrupted;
	}

	public bool IsProfileEmpty(int profileSlot)
	{
		return profiles[profileSlot].isEmpty;
	}

	public bool IsProfileCorrupted(int profileSlot)
	{
		return profiles[profileSlot].isCorrupted;
	}

	public int GetSelectedProfileNumber()
	{
		return selectedProfile;
	}

	public string GetProfileName(int profileSlot)
	{
		return profiles[profileSlot].name;
	}

	/// <summary>
	/// Slot and copy numbers are concatenated: slot 2, copy 1 gives profilesPath +
	/// "21savegame.xml".
	/// </summary>
	protected string GetProfileFile(int profileSlot, int fileCopyNumber)
	{
		return profilesPath + profileSlot.ToString() + fileCopyNumber.ToString() + "savegame.xml";
	}

	/// <summary>
	/// Copy 0 is "0metaprofiledata.xml" and copy 1 is "1metaprofiledata.xml", both in the same
	/// directory.
	/// </summary>
	protected string GetProfileMetaDataFile(int fileCopyNumber)
	{
		return profilesPath + fileCopyNumber.ToString() + "metaprofiledata.xml";
	}

	public string GetCurrentProfileName()
	{
		return GetProfileName(selectedProfile);
	}

	/// <summary>
	/// Pending saves are flushed first, so a save already requested is written with the previous
	/// slot's live settings before the managers switch. For a non-empty slot, the stored language,
	/// HUD, challenge mode, time, volumes, mouse speed, last level and brush color go into the
	/// managers, and the screen settings are applied. An empty slot gets configuration defaults
	/// instead.
	/// </summary>
	public void SetSelectedProfile(int profileSlot,bool saveProfileMetadata)
	{
		SaveIfNeeded();

		selectedProfile = profileSlot;
		if (!profiles[selectedProfile].isEmpty)
		{
			textManager.SetSelectedLanguage(profiles[profileSlot].selectedLanguage);
			hudManager.SetHudMode(profiles[profileSlot].hudMode);
			gameWorldManager.SetChallengeModeActivated(profiles[profileSlot].challengeModeActivated);
			gameWorldManager.SetTimePlayed(profiles[profileSlot].timePlayed);
			audioManager.SetVoiceVolume(profiles[profileSlot].voiceVolume);
			audioManager.SetFXVolume(profiles[profileSlot].fxVolume);
			audioManager.SetSongVolume(profiles[profileSlot].songVolume);
			audioManager.SetNewSongs(profiles[profileSlot].newSongs);
			inputmanager.SetMouseSpeed(profiles[profileSlot].mouseSensibility);
			menuManager.SetCurrentLevelNumber(profiles[profileSlot].lastLevelPlayed);
			brushManager.SetSelectedBrushColor(profiles[profileSlot].selectedBrushManagerColor);

			// With false, the new selection is not written to the metadata here, so it persists
			// only if something else writes the metadata.
			if (saveProfileMetadata)
			{
				SaveMetaProfileDataForReal();
			}      

			// The stored float screen sizes are cast to int. A slot loaded without width and
			// height passes whatever Reset gave.
			VD_ConfigurationManager.GetInstance().Initialize(
				(int)profiles[profileSlot].lWidth, 
				(int)profiles[profileSlot].lHeight, 
				profiles[profileSlot].lFullscreen);
		}
		else
		{
			VD_ConfigurationManager.GetInstance().SetDefaults();
		}

		// These checks also run for an empty slot, reading gameWorldManager events and that slot's
		// level.
		CheckClearedInChallengeModeGameEvents();

		CheckForAchievements();
	}

	/// <summary>
	/// Reads copy 0 and, only if copy 0 is judged corrupted, copy 1. The result is the corruption
	/// flag of the last copy read, so true means the slot could not be loaded cleanly. A missing
	/// copy 0 counts as not corrupted, so copy 1 is then not read.
	/// </summary>
	public bool LoadProfile(int profileSlot,bool aInitializeScreen)
	{
		bool corruptedFiles;
		bool returnResult = LoadProfile(profileSlot, 0, out corruptedFiles, aInitializeScreen);
		if (corruptedFiles)
		{
			returnResult = LoadProfile(profileSlot, 1, out corruptedFiles, aInitializeScreen);
		}

		return returnResult;
	}

	/// <summary>
	/// Parses one copy by streaming its elements and storing each known element's text into the
	/// slot; unknown elements are skipped. The copy is marked corrupted if a known element is not
	/// followed by text, if any parse, enum, Base64 or cipher error occurs, or if a required
	/// element is missing. These error types are caught here and reported through the returned
	/// flag.
	/// </summary>
	private bool LoadProfile(int profileSlot, int fileCopyNumber, out bool corruptedFile,bool aInitializeScreen)
	{
		string profilePath = GetProfileFile(profileSlot,fileCopyNumber);
		// Thirteen fields are required. Width, height, fullscreen, events, unlocks, unviewed
		// markers and minigame scores are optional and keep the values Reset gave.
		bool loadedName = false;
		bool loadedLanguage = false;
		bool loadedNewsongs = false;
		bool loadedHudMode = false;
		bool loadedBrushColor = false;
		bool loadedFxVolume = false;
		bool loadedVoiceVolume = false;
		bool loadedSongVolume = false;
		bool loadedMouseSensibility = false;
		bool loadedLevel = false;
		bool loadedLastLevelPlayed = false;
		bool loadedChallengeModeActivated = false;
		bool loadedTimePlayed = false;

		corruptedFile = false;

		if (IsMemoryFull())
		{
			return true;
		}

		bool found = File.Exists(profilePath);
		if (found)
		{
			XmlTextReader profileXMLReader = null;
			try
			{
				if (DecryptData)
				{
					// With decryption on, the file is loaded through XmlDocument and the reader
					// parses the returned root XML, which does not include the XML declaration.
					profileXMLReader = new XmlTextReader(new StringReader(DecryptXML(profilePath)));
				}
				else
				{
					profileXMLReader = new XmlTextReader(profilePath);
				}
				// A null resolver keeps the reader from fetching external resources that the file
				// refers to.
				profileXMLReader.XmlResolver = null;

				// The slot is cleared before parsing so that values from an earlier read, such as
				// copy 0 before falling back to copy 1, do not mix into this one.
				profiles[profileSlot].Reset(brushManager.defaultBrushColor,HasSeenInternetLanguage());
				while (profileXMLReader.Read())
				{
					// Each branch reads one node past the start tag and expects the element's
					// text. An empty element such as <name/> is followed by a non-text node, which
					// marks the copy corrupted.
					if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("name") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].name = profileXMLReader.Value;
							// Only a name element marks the slot non-empty in this method.
							profiles[profileSlot].isEmpty = false;
							loadedName = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("event") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							// Events, unlocks and markers are added through the profile's own Set
							// methods, not this class's, so loading requests no save.
							profiles[profileSlot].SetGameEventHappened(StringToEvent(profileXMLReader.Value));
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("unlocked_minigame") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							// Enum.Parse throws ArgumentException for a name not in the enum. The
							// catch below turns that into a corrupted copy, and elements after it
							// are not read.
							UnlockedMinigames e = (UnlockedMinigames)Enum.Parse(typeof(UnlockedMinigames), profileXMLReader.Value);
							profiles[profileSlot].SetUnlockedMinigameHappened(e);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("unlocked_artgallery") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							UnlockedArtGallery e = (UnlockedArtGallery)Enum.Parse(typeof(UnlockedArtGallery), profileXMLReader.Value);
							profiles[profileSlot].SetUnlockedArtGalleryHappened(e);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("unviewed_minigame") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							ExtrasUnviewedMinigameEvents e = (ExtrasUnviewedMinigameEvents)Enum.Parse(typeof(ExtrasUnviewedMinigameEvents), profileXMLReader.Value);
							profiles[profileSlot].SetUnviewedMinigame(e);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("unviewed_artgallery") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							ExtrasUnviewedArtGalleryEvents e = (ExtrasUnviewedArtGalleryEvents)Enum.Parse(typeof(ExtrasUnviewedArtGalleryEvents), profileXMLReader.Value);
							profiles[profileSlot].SetUnviewedArtGallery(e);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("unviewed_settings") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							SettingsUnviewedElements e = (SettingsUnviewedElements)Enum.Parse(typeof(SettingsUnviewedElements), profileXMLReader.Value);
							profiles[profileSlot].SetUnviewedSettings(e);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("challengelevelcleared") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							// A value that Int32.Parse rejects raises FormatException or
							// OverflowException, which ends parsing with the copy marked
							// corrupted.
							profiles[profileSlot].SetClearedLevelInChallengeMode(Int32.Parse(profileXMLReader.Value));
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("language") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].selectedLanguage = StringToLanguage(profileXMLReader.Value);
							loadedLanguage = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("newsongs") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].newSongs = Boolean.Parse(profileXMLReader.Value);
							loadedNewsongs = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("hudmode") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].hudMode = StringToHudMode(profileXMLReader.Value);
							loadedHudMode = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("fxvolume") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							// float.Parse and Int32.Parse read numbers in the current culture's
							// format.
							profiles[profileSlot].fxVolume = float.Parse(profileXMLReader.Value);
							loadedFxVolume = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("voicevolume") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].voiceVolume = float.Parse(profileXMLReader.Value);
							loadedVoiceVolume = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("songvolume") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].songVolume = float.Parse(profileXMLReader.Value);
							loadedSongVolume = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("mouse_sensibility") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].mouseSensibility = float.Parse(profileXMLReader.Value);
							loadedMouseSensibility = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("level") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].level = Int32.Parse(profileXMLReader.Value);
							loadedLevel = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("lastlevelplayed") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].lastLevelPlayed = Int32.Parse(profileXMLReader.Value);
							loadedLastLevelPlayed = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("width") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							// The screen values are optional, so a file without them still loads
							// cleanly and keeps the values from Reset.
							profiles[profileSlot].lWidth = float.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("height") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].lHeight = float.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("fullscreen") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].lFullscreen = Boolean.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("challengemodeactivated") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].challengeModeActivated = Boolean.Parse(profileXMLReader.Value);
							loadedChallengeModeActivated = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("timeplayed") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].timePlayed = float.Parse(profileXMLReader.Value);
							loadedTimePlayed = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element &&
						 profileXMLReader.Name.CompareTo("selectedbrushmanagercolor") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].selectedBrushManagerColor = StringToTerrainColor(profileXMLReader.Value);
							loadedBrushColor = true;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if(profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("crawlaggar") == 0)
					{
						profileXMLReader.Read();
						if(profileXMLReader.NodeType == XmlNodeType.Text)
						{
							// Minigame scores and trophy texts are optional, like the screen
							// values.
							profiles[profileSlot].CrawlaggarPoints = Int32.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("crawlaggarTrophy") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].CrawlaggarTrophy = profileXMLReader.Value;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("vaccumore") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].VaccumorePoints = Int32.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("vaccumoreTrophy") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].VaccumoreTrophy = profileXMLReader.Value;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("shyphonith") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].ShyphonithPoints = Int32.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("shyphonithTrophy") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].ShyphonithTrophy = profileXMLReader.Value;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("klimeth") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].KlimethPoints = Int32.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("klimethTrophy") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].KlimethTrophy = profileXMLReader.Value;
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("custodiss") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].CustodissPoints = Int32.Parse(profileXMLReader.Value);
						}
						else
						{
							corruptedFile = true;
						}
					}
					else if (profileXMLReader.NodeType == XmlNodeType.Element && profileXMLReader.Name.CompareTo("custodissTrophy") == 0)
					{
						profileXMLReader.Read();
						if (profileXMLReader.NodeType == XmlNodeType.Text)
						{
							profiles[profileSlot].CustodissTrophy = profileXMLReader.Value;
						}
						else
						{
							corruptedFile = true;
						}
					}
				}
			}
			catch (Exception e) when (e is XmlException || e is FormatException || e is ArgumentException || e is OverflowException || e is CryptographicException)
			{
				// a copy cut short or damaged, or a value that is not read: the copy is corrupted
				corruptedFile = true;
			}
			finally
			{
				// The reader is closed on every path, including after a caught exception.
				if (profileXMLReader != null)
				{
					profileXMLReader.Close();
				}
			}
			// Runs even when the copy was corrupted, so color events lacking their tutorial-clear
			// event are dropped from whatever was read before the failure.
			CheckColorEventsClearedLevelsAndGetColors(profileSlot);
		}
		else
		{
			// A missing file gives an empty slot named EMPTY, and it is not treated as corrupted.
			profiles[profileSlot].name = "EMPTY";
			profiles[profileSlot].isEmpty = true;
		}

		if (found)
		{
			// A found file is corrupted if any element failed or any of the thirteen required
			// fields was absent.
			corruptedFile = corruptedFile || !(loadedName && loadedLanguage && loadedNewsongs && loadedHudMode && loadedFxVolume && loadedVoiceVolume && loadedSongVolume && loadedMouseSensibility && loadedLevel && loadedLastLevelPlayed && loadedChallengeModeActivated && loadedTimePlayed && loadedBrushColor);
		}
		else
		{
			corruptedFile = false;
		}

		if (corruptedFile)
		{
			// isCorrupted is set here and this method does not clear it.
			profiles[profileSlot].isCorrupted = true;
			UnityEngine.MonoBehaviour.print(" ERROR FILE " + profileSlot + " CORRUPTED - filename : " + profilePath);
		}
		
		return corruptedFile;
	}

	public int GetSelectedProfileLastLevelPlayed()
	{
		return profiles[selectedProfile].lastLevelPlayed;
	}

	public int GetSelectedProfileLevel()
	{
		return profiles[selectedProfile].level;
	}

	public int GetProfileLevel(int profileSlot)
	{
		return profiles[profileSlot].level;
	}
	
	/// <summary>
	/// Unknown minigame names give 0 here and String.Empty in GetMinigameTrophy. The two setters
	/// ignore unknown names, change memory only and request no save.
	/// </summary>
	public int GetMinigamePoints(string aMinigame)
	{
		switch (aMinigame)
		{
		case "Crawlaggar":
			return profiles[selectedProfile].CrawlaggarPoints;
		case "Vaccumore":
			return profiles[selectedProfile].VaccumorePoints;
		case "Shyphonith":
			return profiles[selectedProfile].ShyphonithPoints;
		case "Klimeth":
			return profiles[selectedProfile].KlimethPoints;
		case "Custodiss":
			return profiles[selectedProfile].CustodissPoints;
		default:
			return 0;
		}
	}

	public string GetMinigameTrophy(string aMinigame)
	{
		switch (aMinigame)
		{
		case "Crawlaggar":
			return profiles[selectedProfile].CrawlaggarTrophy;
		case "Vaccumore":
			return profiles[selectedProfile].VaccumoreTrophy;
		case "Shyphonith":
			return profiles[selectedProfile].ShyphonithTrophy;
		case "Klimeth":
			return profiles[selectedProfile].KlimethTrophy;
		case "Custodiss":
			return profiles[selectedProfile].CustodissTrophy;
		default:
			return String.Empty;
		}
	}

	public void SetMinigamePoints(string aMinigame, int aPoints)
	{
		switch (aMinigame)
		{
		case "Crawlaggar":
			profiles[selectedProfile].CrawlaggarPoints = aPoints;
			break;
		case "Vaccumore":
			profiles[selectedProfile].VaccumorePoints = aPoints;
			break;
		case "Shyphonith":
			profiles[selectedProfile].ShyphonithPoints = aPoints;
			break;
		case "Klimeth":
			profiles[selectedProfile].KlimethPoints = aPoints;
			break;
		case "Custodiss":
			profiles[selectedProfile].CustodissPoints = aPoints;
			break;
		}
	}

	public void SetMinigameTrophy(string aMinigame, string aTrophy)
	{
		switch (aMinigame)
		{
		case "Crawlaggar":
			profiles[selectedProfile].CrawlaggarTrophy = aTrophy;
			break;
		case "Vaccumore":
			profiles[selectedProfile].VaccumoreTrophy = aTrophy;
			break;
		case "Shyphonith":
			profiles[selectedProfile].ShyphonithTrophy = aTrophy;
			break;
		case "Klimeth":
			profiles[selectedProfile].KlimethTrophy = aTrophy;
			break;
		case "Custodiss":
			profiles[selectedProfile].CustodissTrophy = aTrophy;
			break;
		}
	}

	/// <summary>
	/// Returns false, so every check of it lets reads and writes go ahead.
	/// </summary>
	public bool IsMemoryFull()
	{
		return false;
	}

	/// <summary>
	/// Writes the pending profile save, then the pending metadata. Each step runs only when its
	/// flag is set, and each clears its flag afterwards.
	/// </summary>
	public void SaveIfNeeded()
	{
		if (doSaveGame)
		{
			SaveForReal();
		}

		if (hasToSaveMetaprofileData)
		{
			SaveMetaProfileDataForReal();
		}
	}

	public bool GetNewSongs()
	{
		return profiles[selectedProfile].newSongs;
	}

	public void SetNewSongs(bool aNewSongs)
	{
		// Memory only; it is written with the next save of the selected slot.
		profiles[selectedProfile].newSongs = aNewSongs;
	}

	/// <summary>
	/// Records a reached level for the selected slot, grants events up to it, then requests a save.
	/// lastLevelPlayed follows the level when asked, but the stored level only rises: with 305
	/// stored and level 210 passed, lastLevelPlayed becomes 210 and level stays 305.
	/// </summary>
	public void UpdateSelectedProfileLevel(int level, bool updateLastLevelPlayed)
	{
		if (updateLastLevelPlayed)
			profiles[selectedProfile].lastLevelPlayed = level;
        
		if (level > profiles[selectedProfile].level)
			profiles[selectedProfile].level = level;

		// The global Internet language unlock is copied into an event the first time it is seen.
		if (textManager.HasUnlockedInternetLanguage() && !gameWorldManager.EventHappened(GameEvent.UnlockedInternetLanguage))
		{
			gameWorldManager.SetGameEventHappened(GameEvent.UnlockedInternetLanguage);
		}

		// In challenge mode, every color and tutorial event is granted at once together with
		// GameCleared. Debugging with challenge level flags gives the same result.
		if (gameWorldManager.IsChallengeModeActivated() || ((gameWorldManager.debugging && gameWorldManager.debuggingLevelFlags == LevelFlags.Challenge)))
		{
			// all colors are received
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBabyBornTransform);
			gameWorldManager.SetGameEventHappened(GameEvent.GetBlueColor);
			gameWorldManager.SetGameEventHappened(GameEvent.GetEraserColor);
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBlueTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.HasDoneEraserTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithEraserTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.GetGreenColor);
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithGreenTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.GetBrownColor);
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBrownTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.GetRedColor);
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithRedTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.GetYellowColor);
			gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithYellowTutorial);
			gameWorldManager.SetGameEventHappened(GameEvent.UnlockedChallengeMode);

			// game is cleared
			gameWorldManager.SetGameEventHappened(GameEvent.GameCleared);
		}
		else
		{
			// Otherwise the events follow the level passed in, not the stored highest level. Level
			// 210 grants the baby-born, blue, eraser, eraser-tutorial and green events plus
			// CHAPTER_1_NORMAL, but not brown, which needs 303.
			if (level >= 103)
            {
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBabyBornTransform);
			}
			if (level >= 103)
            {
				gameWorldManager.SetGameEventHappened(GameEvent.GetBlueColor);
				gameWorldManager.SetGameEventHappened(GameEvent.GetEraserColor);
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBlueTutorial);
			}
			if (level >= 104)
			{
				gameWorldManager.SetGameEventHappened(GameEvent.HasDoneEraserTutorial);
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithEraserTutorial);
			}
			if (level >= 200)
			{
				gameWorldManager.SetAchievement(Achievements.CHAPTER_1_NORMAL);
			}
			if (level >= 203)
			{
				gameWorldManager.SetGameEventHappened(GameEvent.GetGreenColor);
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithGreenTutorial);
			}
			if (level >= 300)
			{
				gameWorldManager.SetAchievement(Achievements.CHAPTER_2_NORMAL);
			}
			if (level >= 303)
			{
				gameWorldManager.SetGameEventHappened(GameEvent.GetBrownColor);
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBrownTutorial);
			}
			if (level >= 400)
			{
				gameWorldManager.SetAchievement(Achievements.CHAPTER_3_NORMAL);
			}
			if (level >= 403)
			{
				gameWorldManager.SetGameEventHappened(GameEvent.GetRedColor);
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithRedTutorial);
			}
			if (level >= 500)
			{
				gameWorldManager.SetAchievement(Achievements.CHAPTER_4_NORMAL);
			}
			if (level >= 503)
			{
				gameWorldManager.SetGameEventHappened(GameEvent.GetYellowColor);
				gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithYellowTutorial);
			}
			if (level >= 600)
			{
				gameWorldManager.SetAchievement(Achievements.CHAPTER_5_NORMAL);
				// game is cleared
				gameWorldManager.SetGameEventHappened(GameEvent.GameCleared);
			}
		}

		// Challenge mode and brush color are stored here because SaveForReal does not copy them
		// from the managers.
		profiles[selectedProfile].challengeModeActivated = gameWorldManager.IsChallengeModeActivated();
		profiles[selectedProfile].selectedBrushManagerColor = brushManager.GetSelectedBrushTerrainColor();

		// CheckForAchievements reads the stored highest level, so it can grant chapters above the
		// level just passed in.
		CheckForAchievements();

		// Es importante guardar porque al cargar el savegame cargas los eventos recibidos y los checkpoints
		SaveGame();
	}

	/// <summary>
	/// These four converters use Enum.Parse, which is case-sensitive in this form and throws
	/// ArgumentException for unknown names; the loaders rely on that exception to flag corruption.
	/// </summary>
	public Language StringToLanguage(string languageString)
	{    
		return (Language)Enum.Parse(typeof(Language), languageString);
	}

	public GameEvent StringToEvent(string eventString)
	{
		return (GameEvent)Enum.Parse(typeof(GameEvent), eventString);
	}

	public HudMode StringToHudMode(string hudModeString)
	{
		return (HudMode)Enum.Parse(typeof(HudMode), hudModeString);
	}

	public TerrainColor StringToTerrainColor(string terrainColorString)
	{
		return (TerrainColor)Enum.Parse(typeof(TerrainColor), terrainColorString);
	}

	public bool IsLEscum()
	{
		// The name comparison goes through string.CompareTo, which is culture-sensitive.
		return profiles[selectedProfile].name.CompareTo(unlockAllLevelsCode) == 0 && gameWorldManager.allowCheats;
	}

	/// <summary>
	/// Builds a slot from the current manager settings, writes both copies straight away rather
	/// than through the deferred save, and selects it with a metadata write. Any existing files for
	/// that slot are overwritten.
	/// </summary>
	public void CreateProfile(string newName, int profileSlot)
	{
		// An Internet language selection that is not yet unlocked is replaced by the metadata
		// default before the language is copied into the profile below.
		if (textManager.GetSelectedLanguage() == Language.Internet && !textManager.HasUnlockedInternetLanguage())
        {
            textManager.SetSelectedLanguage(defaultLanguge);
        }

        profiles[profileSlot].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
        // The cheat branch starts at level 600 with last level 101 and keeps the timePlayed that
        // Reset gave. The normal branch starts at level 0 with zero time.
        if (newName.CompareTo(unlockAllLevelsCode) == 0 && gameWorldManager.allowCheats)
        {
            profiles[profileSlot].name = newName;
            profiles[profileSlot].hudMode = hudManager.GetHudMode();
            profiles[profileSlot].selectedLanguage = textManager.GetSelectedLanguage();
            profiles[profileSlot].level = 600;
            profiles[profileSlot].lastLevelPlayed = 101;
            profiles[profileSlot].challengeModeActivated = false;
        }
        else
        {
            profiles[profileSlot].name = newName;
            profiles[profileSlot].hudMode = hudManager.GetHudMode();
            profiles[profileSlot].selectedLanguage = textManager.GetSelectedLanguage();
            profiles[profileSlot].level = 0;
            profiles[profileSlot].lastLevelPlayed = 0;
            profiles[profileSlot].challengeModeActivated = false;
            profiles[profileSlot].timePlayed = 0;
        }
        // Volumes, mouse speed and screen settings come from the managers, so the new profile
        // keeps the settings in use when it was created.
        profiles[profileSlot].voiceVolume = audioManager.GetVoiceVolume();
        profiles[profileSlot].fxVolume = audioManager.GetFXVolume();
        profiles[profileSlot].songVolume = audioManager.GetSongVolume();
        profiles[profileSlot].mouseSensibility = inputmanager.GetMouseSpeed();
        profiles[profileSlot].isEmpty = false;

        VD_ConfigurationManager conf = VD_ConfigurationManager.GetInstance();
        profiles[profileSlot].lWidth = conf.GetScreenWidth();
        profiles[profileSlot].lHeight = conf.GetScreenHeight();
        profiles[profileSlot].lFullscreen = conf.GetFullscreen();

        // Written directly, so the new slot is on disk even if no later save happens.
        WriteProfile(profileSlot, 0);
        WriteProfile(profileSlot, 1);
        SetSelectedProfile(profileSlot, true);

        // Enable internet language if player writes LEscum
        if (IsLEscum())
        {
            // This event is set only after selection, because IsLEscum reads the selected slot's
            // name.
            gameWorldManager.SetGameEventHappened(GameEvent.UnlockedInternetLanguage);
        }
    }

	/// <summary>
	/// Writes plain, indented UTF-8 XML with a profile root whose content comes from the profile
	/// itself. Then, when EncryptData is set, it reopens the file and replaces that content with
	/// cipher text. An IOException is logged and that copy is not written; other exceptions pass to
	/// the caller.
	/// </summary>
	private void WriteProfile(int profileSlot, int fileCopyNumber)
	{
		try
		{
			if (!IsMemoryFull())
			{
				using XmlTextWriter profileXMLWriter = new XmlTextWriter(GetProfileFile(profileSlot, fileCopyNumber), new UTF8Encoding());
				profileXMLWriter.Formatting = Formatting.Indented; 
				profileXMLWriter.WriteStartDocument();
				profileXMLWriter.WriteStartElement("profile");
				
				profiles[profileSlot].SaveProfileStuff(profileXMLWriter,gameWorldManager);
				
				profileXMLWriter.WriteEndElement();
				profileXMLWriter.WriteWhitespace("\n");
				profileXMLWriter.WriteEndDocument();
				// Closing here flushes the file so that EncryptXML loads complete XML. Otherwise
				// the using declaration would close it only at the end of the block.
				profileXMLWriter.Close();
				if (EncryptData)
				{
					this.EncryptXML(GetProfileFile(profileSlot, fileCopyNumber));
				}

				doFlushQuota = true;
			}
		}
		catch(IOException e)
		{
			Debug.Log("ERROR Archivo : " + fileCopyNumber + " - " + e.ToString());
		}
	}

	/// <summary>
	/// Clears the slot in memory, deletes both copies, then reselects. The lowest usable slot wins
	/// even when the deleted slot was not the selected one, and metadata is written if such a slot
	/// is found. With no usable slot left, selection moves to the lowest empty slot.
	/// SetSelectedProfile is not called, so the managers keep their settings. File.Delete does not
	/// throw for an already missing copy.
	/// </summary>
	public void DeleteProfile(int profileSlot)
	{
		try
		{
			profiles[profileSlot].Reset(brushManager.defaultBrushColor,HasSeenInternetLanguage());
			File.Delete(GetProfileFile(profileSlot,0));
			File.Delete(GetProfileFile(profileSlot,1));

			SelectNonEmptyNorCorruptedProfile();
            
			if (AllProfilesAreEmptyOrCorrupted())
			{
			    selectedProfile = FindEmptySlotOrReturnFirstSlot();
			}

			menuManager.SetCurrentInputProfileSlot(selectedProfile);
			doFlushQuota = true;
		}
		catch (IOException e)
		{
			Debug.Log("ERROR Archivo : " + profileSlot + " - " + e.ToString());
		}
	}

	public List<string> GetAllProfilesId()
	{
		return new List<string>();
	}

	/// <summary>
	/// Both overloads only mark the save; nothing is written until SaveIfNeeded runs.
	/// </summary>
	public void SaveGame()
	{
		SaveGame(selectedProfile);
	}

	public void SaveGame(int profileSlot)
	{
		doSaveGame = true;
		profileToSave = profileSlot;
	}

	/// <summary>
	/// Copies the live language, HUD, volumes, mouse speed, time played and screen settings from
	/// the managers into the slot, then writes both copies. The saved data is therefore the session
	/// state at flush time, not at the time the save was requested. An empty slot is skipped, but
	/// the pending flag is still cleared.
	/// </summary>
	private void SaveForReal()
	{
		if (!IsProfileEmpty(profileToSave))
		{
			profiles[profileToSave].selectedLanguage = textManager.GetSelectedLanguage();
			profiles[profileToSave].hudMode = hudManager.GetHudMode();
			profiles[profileToSave].voiceVolume = audioManager.GetVoiceVolume();
			profiles[profileToSave].fxVolume = audioManager.GetFXVolume();
			profiles[profileToSave].songVolume = audioManager.GetSongVolume();
			profiles[profileToSave].mouseSensibility = inputmanager.GetMouseSpeed();
			profiles[profileToSave].timePlayed = gameWorldManager.GetTimePlayed();
			VD_ConfigurationManager conf = VD_ConfigurationManager.GetInstance();
			profiles[profileToSave].lWidth = conf.GetScreenWidth();
			profiles[profileToSave].lHeight = conf.GetScreenHeight();
			profiles[profileToSave].lFullscreen = conf.GetFullscreen();

			WriteProfile(profileToSave, 0);
			WriteProfile(profileToSave, 1);
		}

		doSaveGame = false;
	}

	public void SaveMetaProfileData()
	{
		// Deferred form: marks both metadata copies for the next SaveIfNeeded.
		hasToSaveMetaprofileData = true;
	}

	private void SaveMetaProfileDataForReal()
	{
		SaveMetaProfileData(0);
		SaveMetaProfileData(1);

		hasToSaveMetaprofileData = false;
	}

	/// <summary>
	/// Writes one metadata copy immediately, in the same plain-then-encrypt way as WriteProfile. It
	/// records the selected slot, current language, rate-prompt flag, Internet language unlock,
	/// old-songs flag and default-language flag.
	/// </summary>
	public void SaveMetaProfileData(int fileCopyNumber)
	{
		try
		{
			if (!IsMemoryFull())
			{
				using XmlTextWriter profileXMLWriter = new XmlTextWriter(GetProfileMetaDataFile(fileCopyNumber), new UTF8Encoding());
				profileXMLWriter.Formatting = Formatting.Indented; 
				profileXMLWriter.WriteStartDocument();
				profileXMLWriter.WriteStartElement("metaprofiledata");

				// selectedprofile is written first, which matters on load: the unlockedOldSongs
				// branch changes the profile at selectedProfile, and by then that index holds the
				// stored value.
				profileXMLWriter.WriteElementString("selectedprofile",selectedProfile.ToString());
				profileXMLWriter.WriteElementString("defaultlanguage",textManager.GetSelectedLanguage().ToString());
				profileXMLWriter.WriteElementString("haspromptedrateapplication", gameWorldManager.GetHasPromptedRateApplication().ToString());
				profileXMLWriter.WriteElementString("unlockedinternetlanguage",textManager.HasUnlockedInternetLanguage().ToString());
				profileXMLWriter.WriteElementString("unlockedOldSongs", unlockedOldSongs.ToString());
				profileXMLWriter.WriteElementString("hasselecteddefaultlanguage", hasSelectedDefaultLanguage.ToString());
				
				profileXMLWriter.WriteEndElement();
				profileXMLWriter.WriteWhitespace("\n");
				profileXMLWriter.WriteEndDocument();
				profileXMLWriter.Close();
				if (EncryptData)
				{
					this.EncryptXML(GetProfileMetaDataFile(fileCopyNumber));
				}

				doFlushQuota = true;
			}
		}
		catch(IOException e)
		{
			Debug.Log("ERROR Archivo : " + fileCopyNumber + " - " + e.ToString());
		}
	}

	/// <summary>
	/// Copy 1 is read only when copy 0 is corrupted. A missing copy 0 is not corrupted, so copy 1
	/// is then ignored and fresh copies are written instead.
	/// </summary>
	public void LoadMetaProfileData()
	{
		bool corruptedFile;
		LoadMetaProfileData(0, out corruptedFile);
		if (corruptedFile)
		{
			LoadMetaProfileData(1, out corruptedFile);
		}
	}

	/// <summary>
	/// Applies values to the managers and fields as it reads them, so a copy that turns out
	/// corrupted may already have changed some of them before copy 1 is read.
	/// </summary>
	public void LoadMetaProfileData(int fileCopyNumber, out bool corruptedFile)
	{
		corruptedFile = false;

		bool loadedDefaultLanguage = false;
		bool loadedSelectedProfile = false;
		bool loadedHasPromptedRateApplication = false;
		bool loadedUnlockedInternetLanguage = false;
		bool loadedunlockedOldSongs = false;
		bool loadedHasSelectedDefaultLanguage = false;

		if (!IsMemoryFull())
		{
			string profilePath = GetProfileMetaDataFile(fileCopyNumber);
			bool found = File.Exists(profilePath);
			
			if (found)
			{	    
				XmlTextReader profileXMLReader = null;
				try
				{
					if (DecryptData)
					{
						profileXMLReader = new XmlTextReader(new StringReader(DecryptXML(profilePath)));
					}
					else
					{
						profileXMLReader = new XmlTextReader(profilePath);
					}
					profileXMLReader.XmlResolver = null;

					while (profileXMLReader.Read())
					{
						if(profileXMLReader.NodeType == XmlNodeType.Element)
						{
							if (profileXMLReader.Name.CompareTo("selectedprofile") == 0)
							{
								profileXMLReader.Read();
								if (profileXMLReader.NodeType == XmlNodeType.Text)
								{
									// The index is taken as stored; InitSelectedProfile then
									// checks that slot for emptiness and corruption.
									selectedProfile = Int32.Parse(profileXMLReader.Value);
									loadedSelectedProfile = true;
								}
								else
								{
									corruptedFile = true;
								}
							}
							else if(profileXMLReader.Name.CompareTo("defaultlanguage") == 0)
							{
								profileXMLReader.Read();
								if(profileXMLReader.NodeType == XmlNodeType.Text)
								{
									textManager.SetSelectedLanguage(StringToLanguage(profileXMLReader.Value));
									// The default is read back from textManager after setting it,
									// so it matches what the text manager now holds.
									defaultLanguge = textManager.GetSelectedLanguage();
									loadedDefaultLanguage = true;
								}
								else
								{
									corruptedFile = true;
								}
							}
							else if(profileXMLReader.Name.CompareTo("haspromptedrateapplication") == 0)
							{
								profileXMLReader.Read();
								if(profileXMLReader.NodeType == XmlNodeType.Text)
								{
									gameWorldManager.SetHasPromptedRateApplication(Boolean.Parse(profileXMLReader.Value));
									loadedHasPromptedRateApplication = true;
								}
								else
								{
									corruptedFile = true;
								}
							}
							else if (profileXMLReader.Name.CompareTo("hasselecteddefaultlanguage") == 0)
							{
								profileXMLReader.Read();
								if (profileXMLReader.NodeType == XmlNodeType.Text)
								{
									hasSelectedDefaultLanguage = Boolean.Parse(profileXMLReader.Value);
									loadedHasSelectedDefaultLanguage = true;
								}
								else
								{
									corruptedFile = true;
								}
							}
							else if(profileXMLReader.Name.CompareTo("unlockedinternetlanguage") == 0)
							{
								profileXMLReader.Read();
								if(profileXMLReader.NodeType == XmlNodeType.Text)
								{
									// The Internet language unlock is global and held by
									// textManager, not by any profile.
									textManager.SetHasUnlockedInternetLanguage(Boolean.Parse(profileXMLReader.Value));
									loadedUnlockedInternetLanguage = true;
								}
								else
								{
									corruptedFile = true;
								}
							}
							else if (profileXMLReader.Name.CompareTo("unlockedOldSongs") == 0)
							{
								profileXMLReader.Read();
								if (profileXMLReader.NodeType == XmlNodeType.Text)
								{
									loadedunlockedOldSongs = true;
									unlockedOldSongs = Boolean.Parse(profileXMLReader.Value);
									// When old songs are not unlocked, newSongs is forced on for
									// the profile at selectedProfile. That is slot 0 unless
									// selectedprofile appeared earlier in the file.
									if (!unlockedOldSongs)
									{
										profiles[selectedProfile].newSongs = true;
									}
								}
								else
								{
									corruptedFile = true;
								}
							}
						}
					}
				}
				catch (Exception e) when (e is XmlException || e is FormatException || e is ArgumentException || e is OverflowException || e is CryptographicException)
				{
					// a copy cut short or damaged, or a value that is not read: the copy is corrupted
					corruptedFile = true;
				}
				finally
				{
					if (profileXMLReader != null)
					{
						profileXMLReader.Close();
					}
				}

				// All six elements are required. A file missing any of them is corrupted, even
				// though the values it did hold have already been applied.
				corruptedFile = corruptedFile || !(loadedSelectedProfile && loadedDefaultLanguage && loadedHasPromptedRateApplication && loadedUnlockedInternetLanguage && loadedunlockedOldSongs && loadedHasSelectedDefaultLanguage);
			}
			else
			{
				// With no copy 0, both copies are written from the current state, including
				// selectedProfile as it stands, and the flag records that they were created.
				SaveMetaProfileData(0);
				SaveMetaProfileData(1);
				hasCreatedMetaprofileData = true;
			}
		}
	}

	/// <summary>
	/// Loads the file as a document and treats a root with at most one child as Base64 cipher text,
	/// which it decrypts and puts back as the root's XML. A root with more children is taken as
	/// plain XML and left unchanged. The result is the root's outer XML. Bad Base64 raises
	/// FormatException. A wrong key usually fails the padding check with CryptographicException.
	/// Decrypted text that is not XML raises XmlException. The loaders treat all three as
	/// corruption.
	/// </summary>
	private string DecryptXML(string aFileName)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(aFileName);
		XmlElement element = doc.DocumentElement;
		if (element.ChildNodes.Count <= 1)
		{
			string parseString = Decrypt(element.InnerText);
			element.InnerXml = parseString;
		}

		return element.OuterXml;
	}

	/// <summary>
	/// Rewrites a freshly written file: when the root has more than one child, its inner XML is
	/// encrypted and stored as the root's only text, then saved over the same path. A root with one
	/// child or none is left as written.
	/// </summary>
	private void EncryptXML(string aFileName)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(aFileName);
		XmlElement element = doc.DocumentElement;
		if (element.ChildNodes.Count > 1)
		{
			string parseString = Encrypt(element.InnerXml);
			element.RemoveAll();
			element.InnerText = parseString;
			doc.Save(aFileName);
		}
	}

	public string Encrypt(string toEncrypt)
	{
		// Encrypt and Decrypt share this built-in key, so a file can be read back only with the
		// same key string.
		return Encrypt(toEncrypt, "ENCRYPTION_KEY_PLACEHOLDER_32CHR");
	}

	/// <summary>
	/// Encrypts the UTF-8 bytes with Rijndael in ECB mode with PKCS7 padding and returns Base64.
	/// The key's UTF-8 bytes are used as the key directly, so their count must be a valid Rijndael
	/// key size (16, 24 or 32 bytes), or setting Key throws.
	/// </summary>
	public string Encrypt(string toEncrypt, string encryptionKey)
	{
		byte[] keyArray = Encoding.UTF8.GetBytes(encryptionKey);
		byte[] encryptArray = Encoding.UTF8.GetBytes(toEncrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(encryptArray, 0, encryptArray.Length);

		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	public string Decrypt(string toDecrypt)
	{
		return Decrypt(toDecrypt, "ENCRYPTION_KEY_PLACEHOLDER_32CHR");
	}

	/// <summary>
	/// Reverses Encrypt: decodes the Base64, decrypts with Rijndael in ECB mode with PKCS7 padding,
	/// then decodes UTF-8. The key, mode and padding must match the ones used to encrypt.
	/// </summary>
	public string Decrypt(string toDecrypt, string decryptionKey)
	{
		byte[] keyArray = Encoding.UTF8.GetBytes(decryptionKey);
		byte[] decryptArray = System.Convert.FromBase64String(toDecrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(decryptArray, 0, decryptArray.Length);

		return Encoding.UTF8.GetString(resultArray);
	}
}
