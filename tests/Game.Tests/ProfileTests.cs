/*
 * Checks profile saving and loading through the menus and directly through the profile manager,
 * booting the host again on the same data folder to stand for a restart. Each profile slot keeps
 * two encrypted XML copies, named by slot digit then copy digit (00 and 01 for slot 0, 10 and 11
 * for slot 1), and the selected slot is stored in the metaprofiledata file. SaveContent decrypts a
 * copy so its plain XML can be searched, and DamageCopy rewrites one value and encrypts the result
 * again. Several tests damage or cut short the first copy to show the loader falling back to the
 * second.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	/// <summary>
	/// These are evaluated on every use rather than cached, so they read whatever Instance holds
	/// after the latest Boot.
	/// </summary>
	static VD_ProfileManager Profiles => VD_ProfileManager.Instance;
	static GameState State => VD_MenuManager.Instance.GetGameState();

	internal static string SaveContent(string data, string file)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(data, file));
		// The root element's text is the encrypted save; decrypting it gives plain XML to search.
		return Profiles.Decrypt(doc.DocumentElement.InnerText);
	}

	// A save copy with a value emptied (or another put), as the loader finds a damaged file
	static void DamageCopy(string data, string file, string element, string value = "")
	{
		string content = SaveContent(data, file);
		// Start is the index just after the opening tag, for "level" 7 past the tag's "<". The
		// element must be present, because a missing tag gives -1 from IndexOf and a wrong start.
		int start = content.IndexOf("<" + element + ">") + element.Length + 2;
		// The text up to the opening tag is kept, the new value goes in, and the rest resumes at
		// the closing tag, so the old value is dropped.
		content = content.Substring(0, start) + value + content.Substring(content.IndexOf("</" + element + ">"));
		// The content is wrapped in a profile root again and encrypted, so the file still parses
		// as XML and only the value inside is damaged.
		File.WriteAllText(Path.Combine(data, file), "<profile>" + Profiles.Encrypt(content) + "</profile>");
	}

	static void NewProfile(int slot, string name)
	{
		PlayerInput.Tap("SelectProfile");
		PlayerInput.Tap("ProfileSlot" + slot);
		PlayerInput.TypeLine(name);
	}

	[Fact]
	public void PlayersCreateSelectAndDeleteProfilesAndTheirProgressComesBack()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data, SystemLanguage.Spanish);
		Assert.Empty(Host.LoggedErrors);

		// Play asks for a name; it is typed into slot 0
		PlayerInput.Tap("PlayButton");
		Assert.Equal(GameState.KeyboardInputProfileNameFirstTime, State);
		// Typing without Enter already shows the name on slot 0; the empty TypeLine after it
		// submits what was typed.
		Host.TypeText("Ana");
		Host.Frame();
		Assert.Equal("Ana", VD_HudManager.Instance.GetHudElement("ProfileSlot0").GetComponentInChildren<TextMesh>().text);
		PlayerInput.TypeLine("");
		Assert.Equal(GameState.SelectControlsFirstTime, State);
		Assert.Equal(0, Profiles.GetSelectedProfileNumber());
		Assert.Equal("Ana", Profiles.GetCurrentProfileName());
		Assert.Contains("<name>Ana</name>", SaveContent(data, "00savegame.xml"));
		// The second copy holds the language the host booted with.
		Assert.Contains("<language>Spanish</language>", SaveContent(data, "01savegame.xml"));
		Assert.Contains("<selectedprofile>0</selectedprofile>", SaveContent(data, "0metaprofiledata.xml"));
		Profiles.UpdateSelectedProfileLevel(204, true);
		VD_GameWorldManager.Instance.SetGameEventHappened(GameEvent.StartedGame);
		// Frames are run before the second Boot.
		GameHost.Frames(2);

		// a second start: the profile button shows Ana; a second profile with other settings goes into slot 1
		GameHost.Boot(data, SystemLanguage.English);
		Assert.Equal("Ana", VD_HudManager.Instance.GetHudElement("SelectProfile").GetComponentInChildren<TextMesh>().text);
		// The language and volume changed here go with the new profile; selecting slot 0 later
		// brings back Spanish and volume 1 in their place.
		VD_TextManager.Instance.SetSelectedLanguage(Language.French);
		VD_AudioManager.Instance.SetSongVolume(0.25f);
		NewProfile(1, "Bo");
		Assert.Equal(GameState.MainMenu, State);
		Assert.Equal("Bo", Profiles.GetCurrentProfileName());
		Assert.Equal(0, Profiles.GetSelectedProfileLevel());

		// the slots show the names; selecting Ana brings back her language, volume and level
		PlayerInput.Tap("SelectProfile");
		Assert.Equal("Bo", VD_HudManager.Instance.GetHudElement("ProfileSlot1").GetComponentInChildren<TextMesh>().text);
		PlayerInput.Tap("ProfileSlot0");
		Assert.Equal(GameState.MainMenu, State);
		Assert.Equal(Language.Spanish, VD_TextManager.Instance.GetSelectedLanguage());
		Assert.Equal(1f, VD_AudioManager.Instance.GetSongVolume());
		Assert.Equal(204, Profiles.GetSelectedProfileLevel());

		// delete mode, Bo's slot, confirmation: Bo's files go, Ana stays selected
		PlayerInput.Tap("SelectProfile");
		// DeleteProfile toggles delete mode; a slot tap then asks for confirmation, and a second
		// DeleteProfile tap confirms.
		PlayerInput.Tap("DeleteProfile");
		Assert.True(VD_HudButtonDeleteProfile.Instance.IsDeleteModeActivated());
		PlayerInput.Tap("ProfileSlot1");
		Assert.Equal(GameState.DeleteProfileConfirmation, State);
		PlayerInput.Tap("DeleteProfile");
		Assert.Equal(GameState.KeyboardInputProfileName, State);
		Assert.False(File.Exists(Path.Combine(data, "10savegame.xml")) || File.Exists(Path.Combine(data, "11savegame.xml")));
		Assert.True(Profiles.IsProfileEmpty(1));
		Assert.Equal("Ana", Profiles.GetCurrentProfileName());
		Assert.Empty(Host.LoggedErrors);

		// Ana and her progress come back, also from the second copy when the first is damaged
		DamageCopy(data, "00savegame.xml", "level");
		GameHost.Boot(data);
		Assert.Equal("Ana", Profiles.GetCurrentProfileName());
		Assert.Equal(204, Profiles.GetSelectedProfileLevel());
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.StartedGame));
		// Green is never set directly here; it comes from the saved level.
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.GetGreenColor));
		Assert.Equal(Language.Spanish, VD_TextManager.Instance.GetSelectedLanguage());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ANameIsUpToTheLimitBackspaceErasesAndAnEmptyNameIsRefused()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		PlayerInput.Tap("PlayButton");
		// An empty name is refused: the state stays on name input and no save file is written.
		PlayerInput.TypeLine("");
		Assert.Equal(GameState.KeyboardInputProfileNameFirstTime, State);
		Assert.True(Profiles.AllProfilesAreEmptyOrCorrupted());
		Assert.False(File.Exists(Path.Combine(data, "00savegame.xml")));

		// The name holds 15 characters, so A to O are kept and the rest are ignored; the backspace
		// removes O and Z takes its place, giving 15 again.
		PlayerInput.TypeLine("ABCDEFGHIJKLMNOPQRST\bZ");
		Assert.Equal("ABCDEFGHIJKLMNZ", Profiles.GetCurrentProfileName());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ASlotWithBothCopiesDamagedIsCorruptedUntilItsDeletionIsConfirmed()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		Profiles.CreateProfile("Ana", 0);
		Profiles.CreateProfile("Bo", 1);
		DamageCopy(data, "00savegame.xml", "level");
		// Both damaged files are copies of slot 0, so that slot is corrupted, and the intact slot
		// 1 is selected on the next boot.
		DamageCopy(data, "01savegame.xml", "name");

		GameHost.Boot(data);
		Assert.True(Profiles.IsProfileCorrupted(0));
		Assert.Equal("Bo", Profiles.GetCurrentProfileName());
		PlayerInput.Tap("SelectProfile");
		Assert.Equal("ERROR: CORRUPTED FILE", VD_HudManager.Instance.GetHudElement("ProfileSlot0").GetComponentInChildren<TextMesh>().text);
		// a corrupted slot is not selected; in delete mode it can go, the confirmation first
		PlayerInput.Tap("ProfileSlot0");
		// A tap on the corrupted slot does not select it; the state stays on name input.
		Assert.Equal(GameState.KeyboardInputProfileName, State);
		PlayerInput.Tap("DeleteProfile");
		PlayerInput.Tap("ProfileSlot0");
		// Answering no cancels the deletion and leaves the files in place.
		PlayerInput.Tap("DeleteProfileNo");
		Assert.Equal(GameState.KeyboardInputProfileName, State);
		Assert.True(File.Exists(Path.Combine(data, "00savegame.xml")));
		PlayerInput.Tap("ProfileSlot0");
		PlayerInput.Tap("DeleteProfile");
		// Confirmed, the deletion removes both copies and clears the corrupted mark.
		Assert.False(File.Exists(Path.Combine(data, "00savegame.xml")) || File.Exists(Path.Combine(data, "01savegame.xml")));
		Assert.True(Profiles.IsProfileEmpty(0) && !Profiles.IsProfileCorrupted(0));
		Assert.Equal("Bo", Profiles.GetCurrentProfileName());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void AFirstCopyCutShortOrWithAValueNotReadGivesWayToTheSecond()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		Profiles.CreateProfile("Ana", 0);
		Profiles.UpdateSelectedProfileLevel(204, true);
		GameHost.Frames(1);

		// A level of "x" cannot be read as a number, so the second copy's 204 is used.
		DamageCopy(data, "00savegame.xml", "level", "x");
		GameHost.Boot(data);
		Assert.Equal(204, Profiles.GetSelectedProfileLevel());
		Assert.Empty(Host.LoggedErrors);

		// the first copies of the save and of the meta data cut in half
		foreach (string file in new[] { "00savegame.xml", "0metaprofiledata.xml" })
		{
			string text = File.ReadAllText(Path.Combine(data, file));
			// Cut at half their length, these copies no longer parse, yet the name and level still
			// load.
			File.WriteAllText(Path.Combine(data, file), text.Substring(0, text.Length / 2));
		}
		GameHost.Boot(data);
		Assert.Equal("Ana", Profiles.GetCurrentProfileName());
		Assert.Equal(204, Profiles.GetSelectedProfileLevel());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ADeletionThatFailsLeavesTheProfileAndTheGameGoesOn()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		Profiles.CreateProfile("Ana", 0);
		Profiles.CreateProfile("Bo", 1);
		GameHost.Boot(data);
		PlayerInput.Tap("SelectProfile");
		PlayerInput.Tap("DeleteProfile");
		PlayerInput.Tap("ProfileSlot1");
		// a file where the data folder was: deleting the save raises an IO error, as a locked save does
		Directory.Move(data, data + "-away");
		File.WriteAllText(data, "");
		PlayerInput.Tap("DeleteProfile");
		Assert.Equal(GameState.KeyboardInputProfileName, State);
		Assert.Empty(Host.LoggedErrors);

		File.Delete(data);
		// Restored and booted again, slot 1 still holds its profile.
		Directory.Move(data + "-away", data);
		GameHost.Boot(data);
		Assert.Equal("Bo", Profiles.GetProfileName(1));
	}

	[Fact]
	public void ColoursComeWithTheLevelsClearedAndGoWithoutTheirTutorial()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		VD_GameWorldManager world = VD_GameWorldManager.Instance;
		Profiles.CreateProfile("Ana", 0);
		Profiles.UpdateSelectedProfileLevel(203, true);
		// The lower level 102 does not lower the selected level of 203; it is stored as the last
		// level played.
		Profiles.UpdateSelectedProfileLevel(102, true);
		Assert.Equal(203, Profiles.GetSelectedProfileLevel());
		Assert.Equal(102, Profiles.GetSelectedProfileLastLevelPlayed());
		Assert.True(world.EventHappened(GameEvent.GetBlueColor) && world.EventHappened(GameEvent.GetEraserColor) && world.EventHappened(GameEvent.GetGreenColor));
		Assert.False(world.EventHappened(GameEvent.GetBrownColor) || world.EventHappened(GameEvent.GameCleared));

		// a colour without its tutorial cleared is taken back
		world.SetGameEventHappened(GameEvent.GetRedColor);
		// The check takes back a colour whose tutorial level has not been cleared, while colours
		// from cleared levels remain.
		Profiles.CheckColorEventsClearedLevelsAndGetColors();
		Assert.False(world.EventHappened(GameEvent.GetRedColor));
		Assert.True(world.EventHappened(GameEvent.GetGreenColor));

		// in challenge mode every colour comes at once; the void chapters cleared are kept as achievements
		world.SetChallengeModeActivated(true);
		// In challenge mode one update gives every colour and marks the game cleared.
		Profiles.UpdateSelectedProfileLevel(101, true);
		Assert.True(world.EventHappened(GameEvent.GetYellowColor) && world.EventHappened(GameEvent.GameCleared));
		foreach (int level in new[] { 101, 102, 103, 104, 105, 106, 107, 108, 109 })
		{
			Profiles.SetClearedLevelInChallengeMode(level);
		}
		// Levels 101 to 109 cleared in challenge mode make up the first void chapter only, so the
		// second chapter's achievement stays locked.
		Profiles.UpdateSelectedProfileLevel(109, true);
		Assert.True(world.EventHappened(GameEvent.UnlockAchievement_CHAPTER_1_VOID));
		Assert.False(world.EventHappened(GameEvent.UnlockAchievement_CHAPTER_2_VOID));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheCheatNameUnlocksEverythingOnlyWhenCheatsAreAllowed()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		Profiles.CreateProfile("L'ESCUM!", 0);
		// Without allowCheats the cheat name makes an ordinary profile at level 0.
		Assert.Equal(0, Profiles.GetSelectedProfileLevel());
		Assert.False(Profiles.IsLEscum());

		VD_GameWorldManager.Instance.allowCheats = true;
		Profiles.CreateProfile("L'ESCUM!", 1);
		// With cheats allowed the same name sets level 600 and unlocks the extra language.
		Assert.Equal(600, Profiles.GetSelectedProfileLevel());
		Assert.True(Profiles.IsLEscum());
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.UnlockedInternetLanguage));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TimePlayedCountsOnlyWhilePlayingAndIsSaved()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		Profiles.CreateProfile("Ana", 0);
		VD_MenuManager.Instance.SetGameState(GameState.Playing);
		GameHost.Frames(60);
		VD_MenuManager.Instance.SetGameState(GameState.PauseMainMenu);
		GameHost.Frames(60);
		VD_MenuManager.Instance.SetGameState(GameState.MainMenu);
		GameHost.Frames(60);
		// The expected second comes from the 60 frames in Playing alone; the 120 frames in the
		// pause and main menus add nothing. The comparison holds to 2 decimals.
		Assert.Equal(1f, VD_GameWorldManager.Instance.GetTimePlayed(), 2);
		// The time is saved explicitly and read back after the next Boot.
		Profiles.SaveGame();
		GameHost.Frames(1);

		GameHost.Boot(data);
		Assert.Equal(1f, VD_GameWorldManager.Instance.GetTimePlayed(), 2);
		Assert.Empty(Host.LoggedErrors);
	}
}
