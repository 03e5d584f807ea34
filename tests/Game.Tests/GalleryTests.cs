using System.Linq;
using UnityEngine;
using Xunit;

public class GalleryTests
{
	static VD_HudElement Hud(string name) => VD_HudManager.Instance.GetHudElement(name);
	static bool Shown(string name) => VD_HudManager.Instance.HasHudElement(name);
	static bool Badge(string name) => Hud(name).transform.FindChild("NewContent").GetComponent<Renderer>().enabled;
	static string Text(string name) => Hud(name).transform.FindChild("AssociatedText").GetComponent<TextMesh>().text;
	static Mesh Preview() => Hud("ImageLow").GetComponent<MeshFilter>().sharedMesh;
	/// <summary>
	/// Holds each page's low and high resolution meshes, compared by reference with the shown ones.
	/// </summary>
	static VD_HudButtonArtGalleryLowResolution Low => VD_HudButtonArtGalleryLowResolution.Instance;

	static void Tap(string name) => PlayerInput.Tap(name);

	static void Key(KeyCode key) => PlayerInput.Press(key);

	// A profile with three paintings unlocked, two of them new, in the Extras menu of the demo or of the full game
	static VD_GameWorldManager BootWithProfile(string data, bool demo, SystemLanguage language = SystemLanguage.English)
	{
		GameHost.Boot(data, language);
		VD_ProfileManager.Instance.CreateProfile("Ann", 0);
		VD_GameWorldManager world = VD_GameWorldManager.Instance;
		world.SetUnlockedArtGalleryHappened(UnlockedArtGallery.Page0Image1);
		world.SetUnlockedArtGalleryHappened(UnlockedArtGallery.Page0Image3);
		world.SetUnlockedArtGalleryHappened(UnlockedArtGallery.Page1Image2);
		// Page0Image1 is unlocked but not new, so it shows no badge.
		world.SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents.Page0Image3);
		world.SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents.Page1Image2);
		// Set before the Extras menu is entered; a change later needs the menu re-entered, as the
		// demo test does.
		world.isDemo = demo;
		// the main menu's Extras button
		VD_MenuManager.Instance.SetGameState(GameState.ExtrasMenu);
		return world;
	}

	[Fact]
	public void ExtrasOpensTheGalleryWithLocksAndBadgesAndBrowsesPagesAndTheFullView()
	{
		string data = GameHost.NewDataFolder();
		VD_GameWorldManager world = BootWithProfile(data, false);
		Assert.True(Badge("ExtrasArtGallery"));
		Assert.Equal("Art gallery", Text("ExtrasArtGallery"));
		Tap("ExtrasArtGallery");
		GameHost.Frames(90);
		Assert.Equal("ArtGallery", Application.loadedLevelName);
		Assert.Equal(GameState.ArtGallery, VD_MenuManager.Instance.GetGameState());

		// page 0: locked captions, the new one with its badge, the first unlocked one focused and previewed
		Assert.True(Enumerable.Range(0, 6).All(e => Shown("Page0Image" + e)) && !Shown("Page1Image0"));
		Assert.True(((VD_HudTextArtGallery)Hud("Page0Image0")).IsLocked());
		Assert.Equal("unlocked_artgallery", ((VD_HudText)Hud("Page0Image2")).textID);
		Assert.False(((VD_HudTextArtGallery)Hud("Page0Image1")).IsLocked());
		Assert.False(Badge("Page0Image1"));
		Assert.True(Badge("Page0Image3"));
		// Index 1 is page 0's first unlocked painting, so it gets focus and preview.
		Assert.Same(Low.GalleryPage0[1].LowResImage, Preview());
		Assert.True(Shown("PageSelector0") && !Shown("PageSelector1"));
		Assert.Equal(new[] { "Art gallery", "Back", "Locked", "Painting 1-2" }, new[] { "ExtrasLabel", "ExtrasBackToMainMenu", "Page0Image0", "Page0Image1" }.Select(Text));

		// down skips the locked caption: the new painting is previewed and its badge goes
		Key(KeyCode.DownArrow);
		// From 1, down lands on 3: index 2 is locked and skipped.
		Assert.Same(Low.GalleryPage0[3].LowResImage, Preview());
		Assert.False(Badge("Page0Image3"));
		Assert.False(world.UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents.Page0Image3));

		// next page: its captions, its mark, the preview of its first unlocked painting; and back
		Tap("NextPageButton");
		Assert.True(Shown("Page1Image2") && !Shown("Page0Image0") && Shown("PreviousPageButton"));
		Assert.True(Shown("PageSelector1") && !Shown("PageSelector0"));
		// Page 1's first unlocked painting is index 2; previewing it also clears its new mark.
		Assert.Same(Low.GalleryPage1[2].LowResImage, Preview());
		Tap("PreviousPageButton");
		Assert.True(Shown("Page0Image0") && !Shown("Page1Image2") && !Shown("PreviousPageButton"));
		Assert.True(Shown("PageSelector0") && !Shown("PageSelector1"));
		// Back on page 0 the preview is index 1 again, not the 3 last focused.
		Assert.Same(Low.GalleryPage0[1].LowResImage, Preview());

		// the preview opens the full view; a click closes it, and so does Escape
		Tap("ImageLow");
		Assert.True(Shown("ImageHigh") && Shown("BlackQuad") && !Shown("ImageLow") && !Shown("Page0Image1"));
		Assert.Same(Low.GalleryPage0[1].HighResImage, Hud("ImageHigh").GetComponent<MeshFilter>().sharedMesh);
		Tap("ImageHigh");
		Assert.True(!Shown("ImageHigh") && !Shown("BlackQuad") && Shown("ImageLow") && Shown("Page0Image1"));
		Tap("ImageLow");
		Key(KeyCode.Escape);
		Assert.True(!Shown("ImageHigh") && Shown("ImageLow") && Shown("Page0Image1"));

		// back to the menu: what was seen stays seen
		Tap("ExtrasBackToMainMenu");
		GameHost.Frames(90);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Host.LoggedErrors);
		GameHost.Boot(data);
		// Both new marks were cleared by previewing (Page0Image3 by down, Page1Image2 on page 1),
		// and that survived the restart.
		Assert.Equal(0, VD_GameWorldManager.Instance.GetUnviewedArtGalleryCount());
		Assert.Equal(3, VD_GameWorldManager.Instance.GetUnlockedArtGalleryCount());
		Assert.Empty(Host.LoggedErrors);

		// in Spanish
		BootWithProfile(GameHost.NewDataFolder(), false, SystemLanguage.Spanish);
		Assert.Equal("Galería de arte", Text("ExtrasArtGallery"));
		Tap("ExtrasArtGallery");
		GameHost.Frames(90);
		Assert.Equal(new[] { "Galería de arte", "Volver", "Bloqueado", "Cuadro 1-2" }, new[] { "ExtrasLabel", "ExtrasBackToMainMenu", "Page0Image0", "Page0Image1" }.Select(Text));
	}

	[Fact]
	public void TheGalleryIsRefusedInTheDemoOrWithNothingUnlockedAndItsBadgeShowsOnlyNewPaintings()
	{
		VD_GameWorldManager world = BootWithProfile(GameHost.NewDataFolder(), true);
		// the demo: greyed, untouchable, no badge; a tap loads nothing
		Assert.False(Hud("ExtrasArtGallery").isTouchable);
		Assert.False(Badge("ExtrasArtGallery"));
		Tap("ExtrasArtGallery");
		GameHost.Frames(30);
		Assert.False(VD_HudLoading.Instance.isAddedToHudManager);
		Assert.Equal("Menu", Application.loadedLevelName);

		// the full game: touchable; the badge goes once no painting is new
		world.isDemo = false;
		world.RemoveUnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents.Page0Image3);
		world.RemoveUnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents.Page1Image2);
		// Leaving and re-entering the Extras menu so it reflects the changed demo flag and marks.
		VD_MenuManager.Instance.SetGameState(GameState.MainMenu);
		VD_MenuManager.Instance.SetGameState(GameState.ExtrasMenu);
		Assert.True(Hud("ExtrasArtGallery").isTouchable);
		Assert.False(Badge("ExtrasArtGallery"));

		// a profile with nothing unlocked is refused
		VD_ProfileManager.Instance.CreateProfile("Bob", 1);
		VD_MenuManager.Instance.SetGameState(GameState.MainMenu);
		VD_MenuManager.Instance.SetGameState(GameState.ExtrasMenu);
		Assert.False(Hud("ExtrasArtGallery").isTouchable);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void AnAchievementIsReportedOncePerProfileAndStaysMarkedInIt()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		VD_ProfileManager profiles = VD_ProfileManager.Instance;
		profiles.CreateProfile("Ann", 0);
		profiles.UpdateSelectedProfileLevel(200, true);
		profiles.UpdateSelectedProfileLevel(201, true);
		Assert.Equal(new[] { Achievements.CHAPTER_1_NORMAL, Achievements.YOU_ARE_BORN }, VD_SocialNetworkManager.Instance.reportedAchievements);
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.UnlockAchievement_CHAPTER_1_NORMAL));

		// another profile earns it again
		profiles.CreateProfile("Bob", 1);
		profiles.UpdateSelectedProfileLevel(200, true);
		// The report list keeps the first profile's two entries; the second profile adds both
		// again.
		Assert.Equal(new[] { Achievements.CHAPTER_1_NORMAL, Achievements.YOU_ARE_BORN, Achievements.CHAPTER_1_NORMAL, Achievements.YOU_ARE_BORN },
			VD_SocialNetworkManager.Instance.reportedAchievements);
		GameHost.Frames(2);

		// the next start checks the selected profile again: nothing new to report
		GameHost.Boot(data);
		// Bob, the last created, is still the selected profile after the restart.
		Assert.Equal(1, VD_ProfileManager.Instance.GetSelectedProfileNumber());
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.UnlockAchievement_CHAPTER_1_NORMAL));
		// Bob's stored unlock events mean the check at start reports nothing.
		Assert.Empty(VD_SocialNetworkManager.Instance.reportedAchievements);
		Assert.Empty(Host.LoggedErrors);
	}
}
