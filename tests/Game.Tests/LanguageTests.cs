/*
 * Language tests on the booted game: each boots on a fresh data folder, then drives menus with
 * PlayerInput.Tap and checks texts, fonts and saved files. The first boots its folder a second
 * time to see the saved choice come back, then repeats the choice from a level's pause. The others
 * check the text packs and the per-language voices through the text manager. Helpers read an
 * element's AssociatedText child, a font prefab's normal font, and a saved file decrypted by the
 * profile manager.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void LanguageButtonsChangeTextsAndFontsAndTheChoiceComesBackOnTheNextBoot()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data, SystemLanguage.English);
		VD_TextManager texts = VD_TextManager.Instance;
		VD_MenuManager menu = VD_MenuManager.Instance;
		// The profile is made before any choice; its saved files in this folder are read further
		// down.
		VD_ProfileManager.Instance.CreateProfile("Ann", 0);
		// the main menu's settings button
		menu.SetGameState(GameState.SettingsMenu);
		Assert.Equal("Language", TextOf("LanguageButton").text);

		Click("LanguageButton");
		Assert.Equal(GameState.SelectLanguage, menu.GetGameState());
		Assert.Equal("Choose your language", TextOf("LanguageTitle").text);
		// the Internet language is refused while locked
		Assert.False(VD_HudManager.Instance.HasHudElement("LanguageInternet"));
		// The element exists but is not added to the HUD, and its renderer is off.
		Assert.False(VD_HudManager.Instance.GetHudElement("LanguageInternet").GetComponent<Renderer>().enabled);
		// While locked, asking for Internet leaves English selected.
		texts.SetSelectedLanguage(Language.Internet);
		Assert.Equal(Language.English, texts.GetSelectedLanguage());

		// Russian has fonts of its own
		Click("LanguageRussian");
		// Picking a language goes back to the menu the selection came from.
		Assert.Equal(GameState.SettingsMenu, menu.GetGameState());
		Assert.Same(FontOf("FontResourcesRussian"), texts.GetSelectedLanguageFont());
		AssertTextsOnScreenFollow(texts);

		texts.SetHasUnlockedInternetLanguage(true);
		Click("LanguageButton");
		Click("LanguageInternet");
		Assert.Equal(Language.Internet, texts.GetSelectedLanguage());
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.TriedInternetLanguage));

		Click("LanguageButton");
		Click("LanguageSpanish");
		// Texts already on screen change at once to the new language.
		Assert.Equal("Idioma", TextOf("LanguageButton").text);
		Assert.Same(FontOf("FontResourcesStandard"), texts.GetSelectedLanguageFont());
		AssertTextsOnScreenFollow(texts);
		// The language goes both into the profile's savegame and into the meta profile data as the
		// default.
		Assert.Contains("<language>Spanish</language>", Decrypted(data, "00savegame.xml"));
		Assert.Contains("<defaultlanguage>Spanish</defaultlanguage>", Decrypted(data, "0metaprofiledata.xml"));
		Assert.Empty(Host.LoggedErrors);

		// The system language is still English, so Spanish can only come from the saved files.
		GameHost.Boot(data, SystemLanguage.English);
		Assert.Equal(Language.Spanish, VD_TextManager.Instance.GetSelectedLanguage());
		AssertTextsOnScreenFollow(VD_TextManager.Instance);
		VD_MenuManager.Instance.SetGameState(GameState.SettingsMenu);
		Assert.Equal("Idioma", TextOf("LanguageButton").text);

		// the same choice from the pause of a level
		VD_GameWorldManager.Instance.LoadLevel("Level101", false, GameState.Playing);
		// The level gets frames to load before Escape opens the pause.
		GameHost.Frames(40);
		PlayerInput.Press(KeyCode.Escape);
		Click("PauseSettings");
		Assert.Equal(GameState.PauseSettingsMenu, VD_MenuManager.Instance.GetGameState());
		Assert.Equal("Calidad", TextOf("QualitySettings").text);
		Click("QualitySettings");
		Assert.Equal(GameState.PauseQualityOptions, VD_MenuManager.Instance.GetGameState());
		// Two texts joined by a space, checked in one assertion.
		Assert.Equal("Aplicar Cuadros", TextOf("ResolutionApply").text + " " + TextOf("RenderToTexturePaintings").text);
		Click("PauseQualityOptionsBackToPauseSettings");
		Click("LanguageButton");
		// From the pause, selection is its own state and returns to the pause settings.
		Assert.Equal(GameState.SelectLanguagePause, VD_MenuManager.Instance.GetGameState());
		Click("LanguageEnglish");
		Assert.Equal(GameState.PauseSettingsMenu, VD_MenuManager.Instance.GetGameState());
		Assert.Equal("Language", TextOf("LanguageButton").text);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TextPacksReadEveryTextMissingOnesAreNullUntranslatedOnesReadInTheDefaultLanguageAndSlashesBreakLines()
	{
		// Spanish as system language; both languages are then set one after the other.
		GameHost.Boot(GameHost.NewDataFolder(), SystemLanguage.Spanish);
		VD_TextManager texts = VD_TextManager.Instance;
		// the shipped "Menu" pack, loaded at boot: every text in both languages
		XmlDocument shipped = new XmlDocument();
		shipped.LoadXml(((TextAsset)Resources.Load("textdata")).text);
		// Every Text of the pack whose TextPackID is Menu; the manager must hold as many.
		XmlNodeList menuTexts = shipped.SelectNodes("//TextPack[TextPackID='Menu']/Text");
		Assert.Equal(menuTexts.Count, texts.GetNumberOfTextInPack("Menu"));
		foreach (Language language in new[] { Language.Spanish, Language.English })
		{
			texts.SetSelectedLanguage(language);
			foreach (XmlNode text in menuTexts)
			{
				// Each Text node has a child named after the language, such as Spanish, holding
				// the expected string.
				Assert.Equal(text[language.ToString()].InnerText, texts.GetText("Menu", text["TextID"].InnerText).GetText());
			}
		}

		// A pack registered as textdata, read by LoadTextPack: one text in both languages with
		// slashes, one in English only.
		Host.RegisterResource("textdata", new TextAsset("<TextData>\n<TextPack>\n<TextPackID>Rules</TextPackID>\n"
			+ "<Text>\n<TextID>both</TextID>\n<maxSize>9</maxSize>\n<English>One/Two</English><Spanish>Uno/Dos</Spanish>\n</Text>\n"
			+ "<Text>\n<TextID>english</TextID>\n<maxSize>9</maxSize>\n<English>Only English</English>\n</Text>\n</TextPack>\n</TextData>"));
		texts.LoadTextPack("Rules");
		texts.SetSelectedLanguage(Language.Spanish);
		// A slash breaks the line: "Uno/Dos" reads "Uno\nDos".
		Assert.Equal("Uno\nDos", texts.GetText("Rules", "both").GetText());
		// With no Spanish, the English text is read.
		Assert.Equal("Only English", texts.GetText("Rules", "english").GetText());
		Assert.Null(texts.GetText("Rules", "none"));
		// An unknown text or pack gives null, not an error.
		Assert.Null(texts.GetText("Level", "both"));
		// a scene's pack replaces the one of the scene left behind; "Menu" stays
		VD_GameWorldManager.Instance.LoadLevel("Menu", false);
		GameHost.Frames(3);
		Assert.Null(texts.GetText("Rules", "both"));
		Assert.NotNull(texts.GetText("SelectLevel", "voice"));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void VoicesAreLoadedForTheSelectedLanguageAndTheOldOnesGo()
	{
		GameHost.Boot(GameHost.NewDataFolder(), SystemLanguage.English);
		Host.BeginAssets();
		// Made between BeginAssets and EndAssets, then registered where the Menu pack's voice is
		// loaded from.
		GameObject prefab = new GameObject("Menu-voice-PREFAB");
		prefab.AddComponent<VD_AudioComponent>().clipName = "Menu-voice";
		Host.EndAssets();
		Host.RegisterResource("Voices/Menu/Menu-voice-PREFAB", prefab);
		VD_TextManager texts = VD_TextManager.Instance;

		texts.SetSelectedLanguage(Language.Spanish);
		VD_AudioComponent spanish = texts.GetText("Menu", "voice").GetVoice();
		Assert.Equal("Menu-voice", spanish.clipName);
		// The voice is a copy of the prefab, not the prefab itself.
		Assert.NotSame(prefab, spanish.gameObject);
		Assert.Null(texts.GetText("Menu", "trymore").GetVoice());

		texts.SetSelectedLanguage(Language.English);
		GameHost.Frames(1);
		// After a frame the Spanish voice is destroyed; Unity's == reports a destroyed object as
		// null, which Assert.Null would not.
		Assert.True(spanish == null);
		Assert.NotNull(texts.GetText("Menu", "voice").GetVoice());
		Assert.Empty(Host.LoggedErrors);
	}

	static TextMesh TextOf(string element)
	{
		// FindChild searches direct children only.
		return VD_HudManager.Instance.GetHudElement(element).transform.FindChild("AssociatedText").GetComponent<TextMesh>();
	}

	static Font FontOf(string prefab)
	{
		return ((GameObject)Resources.Load(prefab)).GetComponent<VD_FontResources>().NormalFont;
	}

	// Every text on screen reads from its pack and is in the selected language's font
	static void AssertTextsOnScreenFollow(VD_TextManager texts)
	{
		foreach (VD_HudElement element in Object.FindObjectsOfType(typeof(VD_HudElement)))
		{
			Transform text = element.transform.FindChild("AssociatedText");
			// Elements off the HUD and those without a text are skipped.
			if (element.isAddedToHudManager && text != null)
			{
				Assert.NotEqual("ERROR", text.GetComponent<TextMesh>().text);
				Assert.Same(texts.GetSelectedLanguageFont(), text.GetComponent<TextMesh>().font);
			}
		}
	}

	static void Click(string element) => PlayerInput.Tap(element);

	static string Decrypted(string data, string file)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(data, file));
		// The root element's text is the encrypted content; Decrypt gives back the XML searched
		// with Contains.
		return VD_ProfileManager.Instance.Decrypt(doc.DocumentElement.InnerText);
	}
}
