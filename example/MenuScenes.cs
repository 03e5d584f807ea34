using System;
using UnityEngine;

// The menus' part of the host: the main menu's buttons and backgrounds, the pause menu, the "SelectLevel" screen,
// the intro cutscene a new game starts with and a small play level, "Level101"
public static partial class BootScene
{

	// In the HUD prefab: the pause button, the pause menu, the cutscene's skip button and the tutorials' focus point
	static partial void BuildHudMenus(GameObject hud)
	{
		// the texts of the buttons draw with the font's material, as a Unity font asset has it
		VD_FontResources fonts = ((GameObject)Resources.Load("FontResourcesStandard")).GetComponent<VD_FontResources>();
		fonts.NormalFont.material = fonts.NormalMaterial;
		VD_HudPause pause = MenuElement<VD_HudPause>(hud, "PauseButton", 0f, true, false);
		pause.alignment = HudAlignment.TopRight;
		pause.transform.localScale = new Vector3(24f, 24f, 1f);
		pause.normalMesh = pause.foilMesh = pause.GetComponent<MeshFilter>().sharedMesh;
		MenuColumn(MenuElement<VD_HudButtonPauseResumeGame>(hud, "ResumeButton", 40f, true, true),
			MenuElement<VD_HudButtonResetLevel>(hud, "RestartButton", 0f, false, true),
			MenuElement<VD_HudButtonPauseBackToMainMenu>(hud, "PauseBackToMenuButton", -40f, false, true));
		MenuElement<VD_HudSkipCutScene>(hud, "SkipCutSceneButton", -120f, false, true);
		// hidden when a level is left
		GameObject darkness = Child(hud, "FocusPointDarkness", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudFocusPointDarkness));
		for (int i = 1; i <= 4; i++)
		{
			Child(darkness, "BlackQuad" + i, typeof(MeshFilter), typeof(MeshRenderer));
		}
		VD_HudFocusPointLightSpark lightSpark = Child(hud, "FocusPointLightSpark", typeof(VD_HudFocusPointLightSpark)).GetComponent<VD_HudFocusPointLightSpark>();
		lightSpark.hudLight = Child(hud, "HudLight", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLightSparkElement)).GetComponent<VD_HudLightSparkElement>();
		lightSpark.spark = Child(hud, "HudSpark", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLightSparkElement)).GetComponent<VD_HudLightSparkElement>();
	}

	// The "Menu" scene: the void, the backgrounds and the main menu's buttons, with the back buttons of the menus they open
	static partial void BuildMenuSceneMenus(GameObject root)
	{
		Child(root, "MainMenuVoid", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_MainMenuVoid));
		GameObject background = Child(root, "MenuBackground", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_MenuBackgroundWithFadeSound), typeof(BackgroundMoving));
		background.GetComponent<BackgroundMoving>().speed = new Vector3(-2f, 0f, 0f);
		Child(background, "BackgroundMagentaDark1", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_MenuBackgroundMagenta));
		Child(background, "BackgroundMagentaDark2", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_MenuBackgroundMagenta));
		// the big Born of the main menu, as far as the profile has got
		GameObject born = Child(root, "BornMainMenu", typeof(VD_LogicBornMainMenu));
		Child(born, "BornSprite", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_GraphicsSpriteWithMultipleAtlas)).GetComponent<VD_GraphicsSpriteWithMultipleAtlas>().animations = new[] {
			new VD_GraphicsComponent.SpriteAnimation { name = "Idle", loop = true },
			new VD_GraphicsComponent.SpriteAnimation { name = "IdleBabyBorn", loop = true },
			new VD_GraphicsComponent.SpriteAnimation { name = "IdleAwesome", loop = true } };
		MenuElement<VD_HudButtonPlayGame>(root, "PlayButton", 40f, false, true);
		MenuElement<VD_HudMenuButton>(root, "ExtrasButton", -40f, true, false).gameStateWhenPressed = GameState.ExtrasMenu;
		MenuElement<VD_HudButtonChallengeMode>(root, "ChallengeModeButton", -80f, true, false);
		MenuElement<VD_HudMenuButtonWithText>(root, "ExtrasBackButton", -120f, true, true).gameStateWhenPressed = GameState.MainMenu;
	}

	// The menus' states, the select-level screen, the intro and the play level
	static partial void RegisterMenus()
	{
		ShowInState(GameState.MainMenu, "PlayButton", "PlayButton", "ExtrasButton", "ChallengeModeButton");
		BackInState(GameState.SettingsMenu, "SettingsBackToMainMenu");
		ShowInState(GameState.ExtrasMenu, null, "ExtrasBackButton");
		BackInState(GameState.ExtrasMenu, "ExtrasBackButton");
		ShowInState(GameState.Playing, null, "PauseButton");
		ShowInState(GameState.PauseMainMenu, "ResumeButton", "ResumeButton", "RestartButton", "PauseBackToMenuButton");
		ShowInState(GameState.CutSceneStoryTelling, "SkipCutSceneButton", "SkipCutSceneButton");
		ShowInState(GameState.SelectLevelWorld1, "Level101Button", "Level101Button");
		for (GameState world = GameState.SelectLevelWorld1; world <= GameState.SelectLevelWorld5; world++)
		{
			ShowInState(world, null, "NextWorldButton", "WorldBackButton", "SelectLevelBackButton");
			BackInState(world, "SelectLevelBackButton");
		}
		Array.Find(managers, m => m.GetComponent<VD_MenuManager>() != null).GetComponent<VD_MenuManager>().firstLevel = "Intro";

		Host.RegisterScene("SelectLevel", delegate {
			GameObject root = new GameObject("SelectLevel");
			VD_HudMenuBackgroundController worlds = Child(root, "SelectLevelBackground", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudMenuBackgroundController)).GetComponent<VD_HudMenuBackgroundController>();
			worlds.sideDistance = 480f;
			VD_HudChangeSelectLevelWorld next = MenuElement<VD_HudChangeSelectLevelWorld>(root, "NextWorldButton", -40f, true, false);
			next.menuBackgroundController = worlds;
			next.moveDirection = BackgroundMoveDirection.ToRightLevel;
			VD_HudChangeSelectLevelWorld back = MenuElement<VD_HudChangeSelectLevelWorld>(root, "WorldBackButton", -80f, true, false);
			back.menuBackgroundController = worlds;
			back.moveDirection = BackgroundMoveDirection.ToCenter;
			MenuElement<VD_HudMenuButtonLoadLevel>(root, "Level101Button", 40f, true, false).mLevelToLoad = "Level101";
			VD_HudMenuButtonOnlyTextLoadLevel toMenu = MenuElement<VD_HudMenuButtonOnlyTextLoadLevel>(root, "SelectLevelBackButton", -120f, false, true);
			toMenu.LevelToLoad = "Menu";
			toMenu.mStateToLoad = GameState.MainMenu;
			BuildSelectLevelSceneMinigames(root);
			Loader("LevelLoader", GameState.SelectLevelWorld1);
		});

		Host.RegisterScene("Intro", delegate {
			new GameObject("CutScene").AddComponent<VD_CutScene>().nextLevel = "Level101";
			Loader("LevelLoader", GameState.CutSceneStoryTelling);
		});

		// a floor to stand on, the play levels' Born
		Host.RegisterScene("Level101", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, Texture(120, 80, (x, y) => y < 20 ? White : Air));
			Level("LevelLoader", 101, levelBornPrefab);
			VD_LogicChangeLevel exit = new GameObject("LevelExit").AddComponent<VD_LogicChangeLevel>();
			exit.transform.position = new Vector3(200f, 0f, 0f);
			exit.size = new Vector2(40f, 320f);
			exit.nextLevel = "SelectLevel";
		});
	}

	// Up and down move the keyboard focus along the elements
	static void MenuColumn(params VD_HudElement[] elements)
	{
		for (int i = 1; i < elements.Length; i++)
		{
			elements[i - 1].mDownHudElement = elements[i];
			elements[i].mUpHudElement = elements[i - 1];
		}
	}

	// The element Escape clicks in a state
	static void BackInState(GameState state, string element)
	{
		stateHuds.Find(h => h.state == state).backElement = element;
	}

	// A HUD element on the screen's centre line at a height: a quad (80 x 24), a text "AssociatedText" with a click area, or both
	static T MenuElement<T>(GameObject parent, string name, float y, bool quad, bool text) where T : VD_HudElement
	{
		T element = (quad ? Child(parent, name, typeof(MeshFilter), typeof(MeshRenderer), typeof(T)) : Child(parent, name, typeof(T))).GetComponent<T>();
		element.positionOffsetY = y;
		if (quad)
		{
			element.transform.localScale = new Vector3(80f, 24f, 1f);
		}
		if (text)
		{
			// its text has the element's name as id; on the HUD prefab (every scene) it reads the "Menu" pack
			bool onHud = parent.GetComponent<VD_HudManager>() != null;
			VD_HudText hudText = element as VD_HudText;
			VD_HudButtonWithText buttonText = element as VD_HudButtonWithText;
			if (hudText != null)
			{
				hudText.textID = name;
				hudText.useCustomTextPack = onHud;
				hudText.textPackID = "Menu";
			}
			else if (buttonText != null)
			{
				buttonText.textID = name;
				buttonText.useCustomTextPack = onHud;
				buttonText.textPackID = "Menu";
			}
			Child(element.gameObject, "AssociatedText", typeof(TextMesh));
			element.clickQuadOffsetLeft = element.clickQuadOffsetRight = quad ? 0f : 40f;
			element.clickQuadOffsetTop = element.clickQuadOffsetBottom = quad ? 0f : 12f;
		}
		return element;
	}
}
