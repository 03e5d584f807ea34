/*
 * Sets up language support in two halves that share element names. RegisterLanguages sets the
 * standard font's material, makes and registers one font prefab per language that has its own
 * font, and lists which named elements the settings and language-choice states show.
 * BuildHudLanguages creates those same elements on the HUD: "LanguageButton", "LanguageFlag",
 * "LanguageTitle" and one "Language<name>" flag per language.
 */
using UnityEngine;

// Languages: the font prefabs of the languages with fonts of their own, and the language choice on the HUD (the
// settings of the menu and of the pause)
public static partial class BootScene
{
	static partial void RegisterLanguages()
	{
		// a font comes with its material
		VD_FontResources standard = ((GameObject)Resources.Load("FontResourcesStandard")).GetComponent<VD_FontResources>();
		standard.NormalFont.material = standard.NormalMaterial;
		// Each name yields a prefab such as "FontResourcesKorean". It holds a new material on the
		// built-in "GUI/Text Shader", a font that draws with that same material, and a 1 x 1
		// texture, and is registered under the object's name.
		foreach (string language in new[] { "Russian", "Polish", "Korean", "Japanese", "Chinese" })
		{
			GameObject prefab = Prefab("FontResources" + language, "FontResources" + language, typeof(VD_FontResources));
			VD_FontResources fonts = prefab.GetComponent<VD_FontResources>();
			fonts.NormalMaterial = new Material(Shader.Find("GUI/Text Shader"));
			fonts.NormalFont = new Font { material = fonts.NormalMaterial };
			fonts.NormalTexture = new Texture2D(1, 1);
			Host.RegisterResource(prefab.name, prefab);
		}
		ShowInState(GameState.SettingsMenu, null, "LanguageButton");
		ShowInState(GameState.PauseSettingsMenu, null, "LanguageButton");
		foreach (GameState state in new[] { GameState.SelectLanguageFirstTime, GameState.SelectLanguage, GameState.SelectLanguagePause })
		{
			ShowInState(state, "LanguageEnglish", "LanguageTitle");
			// Every value from English up to, but not including, Language.Error gets an entry,
			// named through the enum's ToString, e.g. "LanguageEnglish".
			for (Language language = Language.English; language < Language.Error; language++)
			{
				ShowInState(state, null, "Language" + language);
			}
		}
	}

	static partial void BuildHudLanguages(GameObject hud)
	{
		// settings: the button to the language choice, with the selected language's flag
		VD_HudSelectLanguageButton button = Child(hud, "LanguageButton", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudSelectLanguageButton)).GetComponent<VD_HudSelectLanguageButton>();
		button.transform.localScale = new Vector3(120f, 30f, 1f);
		button.positionOffsetY = -100f;
		button.textID = "language";
		button.useCustomTextPack = true;
		button.textPackID = "Menu";
		Child(button.gameObject, "AssociatedText", typeof(TextMesh));
		Child(hud, "LanguageFlag", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudElementTextured));

		// the language choice: a title and a flag button per language, in two rows, linked left and right
		VD_HudText title = Child(hud, "LanguageTitle", typeof(VD_HudText)).GetComponent<VD_HudText>();
		title.positionOffsetY = 100f;
		title.textID = "selectlanguage";
		title.useCustomTextPack = true;
		title.textPackID = "Menu";
		Child(title.gameObject, "AssociatedText", typeof(TextMesh));
		VD_HudButtonSelectLanguage previous = null;
		for (Language language = Language.English; language < Language.Error; language++)
		{
			int i = (int)language;
			GameObject flag = Child(hud, "Language" + language, typeof(MeshFilter), typeof(MeshRenderer), language == Language.Internet ? typeof(VD_HudButtonSelectLanguageWithNewContent) : typeof(VD_HudButtonSelectLanguage));
			flag.transform.localScale = new Vector3(56f, 36f, 1f);
			VD_HudButtonSelectLanguage select = flag.GetComponent<VD_HudButtonSelectLanguage>();
			select.language = language;
			// The layout puts seven flags in each row. i % 7 - 3 gives columns -3 to 3, so i = 0
			// sits at x -192 and i = 3 at 0. i = 7 goes back to -192, on the lower row at y -25,
			// and any value from 14 on would also land in the lower row.
			select.positionOffsetX = (i % 7 - 3) * 64f;
			select.positionOffsetY = i < 7 ? 25f : -25f;
			select.normalNotSelected = select.normalSelected = select.touchedNotSelected = select.touchedSelected = flag.GetComponent<MeshFilter>().sharedMesh;
			if (language == Language.Internet)
			{
				Child(flag, "NewContent", typeof(MeshFilter), typeof(MeshRenderer));
			}
			// The links run through the row break too, so moving right from index 6 reaches index
			// 7.
			if (previous != null)
			{
				previous.mRightHudElement = select;
				select.mLeftHudElement = previous;
			}
			previous = select;
		}
	}
}
