using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstBootReachesTheMainMenuInTheSystemLanguageAndSecondBootKeepsIt()
	{
		// A fresh empty data folder: no profiles, no meta data, so this is a first boot.
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data, SystemLanguage.Spanish);

		Assert.Empty(Host.LoggedErrors);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(GameState.MainMenu, VD_MenuManager.Instance.GetGameState());
		Assert.Equal(Language.Spanish, VD_TextManager.Instance.GetSelectedLanguage());
		Assert.True(VD_ProfileManager.Instance.AllProfilesAreEmptyOrCorrupted());
		// the loading screen has faded out
		Assert.False(VD_HudLoading.Instance.isAddedToHudManager);
		// the meta profile data is written, encrypted, in both copies
		foreach (string copy in new[] { "0metaprofiledata.xml", "1metaprofiledata.xml" })
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(data, copy));
			// The root element's text is the encrypted payload; it must be decrypted to check.
			string content = VD_ProfileManager.Instance.Decrypt(doc.DocumentElement.InnerText);
			Assert.Contains("<hasselecteddefaultlanguage>True</hasselecteddefaultlanguage>", content);
			Assert.Contains("<defaultlanguage>Spanish</defaultlanguage>", content);
		}
		// one of each manager: the menu's loader found them and created none twice
		Assert.Single(Object.FindObjectsOfType(typeof(VD_HudManager)));
		Assert.Single(Object.FindObjectsOfType(typeof(VD_ProfileManager)));

		// a second start reads the meta data back: no first-run language choice
		GameHost.Boot(data, SystemLanguage.French);
		Assert.Empty(Host.LoggedErrors);
		Assert.Equal(GameState.MainMenu, VD_MenuManager.Instance.GetGameState());
		Assert.True(VD_ProfileManager.Instance.hasSelectedDefaultLanguage);
		// Still Spanish though the system is now French: the saved choice wins.
		Assert.Equal(Language.Spanish, VD_TextManager.Instance.GetSelectedLanguage());
	}
}
