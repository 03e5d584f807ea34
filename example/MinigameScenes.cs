/*
 * Builds the four minigames and the way into them from the Extras. RegisterMinigames adds the
 * minigame pause buttons to hudPrefab and sets which elements each state shows. It also creates
 * the shared prefabs in static fields and registers one scene builder per minigame, each right
 * after the prefabs that builder reads. BuildSelectLevelSceneMinigames puts a button and a trophy
 * for each name in minigames on the "SelectLevel" root. Every builder starts from MinigameScene,
 * which adds the common controller, texts, lives and trophy objects, and ends by adding a loader
 * in the Minigame state.
 */
using System;
using UnityEngine;

// Minigames: the Extras on the "SelectLevel" screen (its button, greyed in the demo; the minigames' buttons with their
// trophies, the arcade screen and the best score), the minigames' pause and end screens, and the minigame scenes
// "Vaccumore", "Shyphonith", "Custodiss" and "Crawlaggar". Art is blank.
public static partial class BootScene
{
	/// <summary>
	/// Each name is used as the scene name, as the prefix of its "&lt;name&gt;Button" and
	/// "&lt;name&gt;Trophy" objects, and as the button's ArcadeName. It is also the member name
	/// that Enum.Parse looks up in UnlockedMinigames and ExtrasUnviewedMinigameEvents, and
	/// Enum.Parse throws if either enum lacks it.
	/// </summary>
	static readonly string[] minigames = { "Vaccumore", "Shyphonith", "Custodiss", "Crawlaggar" };
	/// <summary>
	/// These are prefabs made once by RegisterMinigames and handed to the scene builders, which
	/// read them when they run.
	/// </summary>
	static GameObject minigameCursor, vaccumoreBonus, shyphonithTarget, shyphonithBonus, shyphonithBomb;
	static GameObject custodissTarget, custodissFriend, crawlaggarBox, crawlaggarSpikes, crawlaggarCoin;
	static GameObject[] vaccumoreAliments;

	/// <summary>
	/// This works on hudPrefab, so the HUD must already be built. FindChild returns null for a
	/// missing "Loading" or "PauseBackToMenuButton" child, and the member access that follows then
	/// throws.
	/// </summary>
	static partial void RegisterMinigames()
	{
		// Vaccumore finds the loading screen by this name
		hudPrefab.transform.FindChild("Loading").name = "HudLoading";
		// the minigames' pause: resume, restart and (the menus') back to the Extras
		VD_HudMenuMinigameButton resume = MenuElement<VD_HudMenuMinigameButton>(hudPrefab, "MinigameResumeButton", 40f, true, false);
		resume.gameStateWhenPressed = GameState.Minigame;
		VD_HudButtonResetLevelMinigame restart = MenuElement<VD_HudButtonResetLevelMinigame>(hudPrefab, "MinigameRestartButton", 0f, true, false);
		// Normal, touched and selected all take the button's own quad mesh.
		foreach (VD_HudButton button in new VD_HudButton[] { resume, restart })
		{
			button.normalMesh = button.touchedMesh = button.selectedMesh = button.GetComponent<MeshFilter>().sharedMesh;
		}
		// Down runs from resume to restart and then to the HUD menus' back button; only restart
		// gets an up link.
		resume.mDownHudElement = restart;
		restart.mUpHudElement = resume;
		restart.mDownHudElement = hudPrefab.transform.FindChild("PauseBackToMenuButton").GetComponent<VD_HudElement>();
		ShowInState(GameState.PauseMinigameSettingsMenu, "MinigameResumeButton", "MinigameResumeButton", "MinigameRestartButton", "PauseBackToMenuButton");
		ShowInState(GameState.MinigameFinish, "MinigameExit", "ScoreLabel", "MinigameExit");
		BackInState(GameState.MinigameFinish, "MinigameExit");
		// Every state from SelectLevelWorld1 through SelectLevelWorld5 shows the Extras button,
		// matching the loop over the same states in RegisterMenus.
		for (GameState world = GameState.SelectLevelWorld1; world <= GameState.SelectLevelWorld5; world++)
		{
			ShowInState(world, null, "SelectLevelMinigames");
		}
		// Both calls use the same scene and state. The first names "VaccumoreButton" as its second
		// argument; the second passes null and the names the array maps to, e.g.
		// "CustodissButton".
		ShowInSceneState("SelectLevel", GameState.ExtrasMenu, "VaccumoreButton", "ArcadeExtras", "PuntuationExtras", "SelectLevelBackButton");
		ShowInSceneState("SelectLevel", GameState.ExtrasMenu, null, Array.ConvertAll(minigames, m => m + "Button"));
		// The match includes the scene, so this sets the back element only on the ExtrasMenu entry
		// for "SelectLevel".
		stateHuds.Find(h => h.state == GameState.ExtrasMenu && h.scene == "SelectLevel").backElement = "SelectLevelBackButton";
		ShowInSceneState("Shyphonith", GameState.Minigame, null, "MultiplicadorCounter");

		// One cursor object serves both Vaccumore and Shyphonith, whose controllers get it as
		// mMinigameCursor.
		minigameCursor = new GameObject("MinigameCursor", typeof(MeshFilter), typeof(MeshRenderer));
		Blank(minigameCursor);
		// The seven foods are named from their index: index 0 becomes "Alimento1" and index 6
		// "Alimento7". The count has to match the seven mAlimento fields that BuildVaccumoreScene
		// fills from indices 0 to 6.
		vaccumoreAliments = new GameObject[7];
		for (int i = 0; i < vaccumoreAliments.Length; i++)
		{
			vaccumoreAliments[i] = VaccumoreFood("Alimento" + (i + 1), typeof(VD_LogicAlimentVaccumore));
			// alimentoName copies the object's name, so each food's logic carries the same string
			// as its object.
			vaccumoreAliments[i].GetComponent<VD_LogicAlimentVaccumore>().alimentoName = vaccumoreAliments[i].name;
		}
		vaccumoreBonus = VaccumoreFood("Bonus", typeof(VD_LogicBonusVaccumore));
		Host.RegisterScene("Vaccumore", BuildVaccumoreScene);
		shyphonithTarget = LaunchedElement("Target", VD_LogicLaunchedShyphonith.ElementType.Target);
		shyphonithBonus = LaunchedElement("Bonus", VD_LogicLaunchedShyphonith.ElementType.Bonus);
		shyphonithBomb = LaunchedElement("Bomb", VD_LogicLaunchedShyphonith.ElementType.Bomb);
		Host.RegisterScene("Shyphonith", BuildShyphonithScene);
		// The target and the friend share their components and differ only by the friend flag set
		// next.
		custodissTarget = Body("CustodissTarget", typeof(VD_PhysicsMovable), typeof(VD_LogicObjectCustodiss));
		custodissFriend = Body("CustodissFriend", typeof(VD_PhysicsMovable), typeof(VD_LogicObjectCustodiss));
		custodissFriend.GetComponent<VD_LogicObjectCustodiss>().friend = true;
		Host.RegisterScene("Custodiss", BuildCustodissScene);
		crawlaggarBox = Body("Box", typeof(VD_PhysicsSolidMovable), typeof(VD_LogicBoxCrawlaggar));
		// Of the Crawlaggar prefabs, only the box has affectedByGravity turned off.
		crawlaggarBox.GetComponent<VD_PhysicsMovable>().affectedByGravity = false;
		crawlaggarSpikes = Body("Spikes", typeof(VD_PhysicsTrigger), typeof(VD_LogicItemCrawlaggar));
		// The spikes keep Body's width of 24 but get a height of 12.
		crawlaggarSpikes.GetComponent<VD_Physics>().height = 12f;
		crawlaggarCoin = Body("Coin", typeof(VD_PhysicsTrigger), typeof(VD_LogicItemCrawlaggar));
		// The spikes and the coin share components; the coin flag tells them apart.
		crawlaggarCoin.GetComponent<VD_LogicItemCrawlaggar>().coin = true;
		Host.RegisterScene("Crawlaggar", BuildCrawlaggarScene);
	}

	// The select-level screen's button to the Extras, and the Extras: the arcade screen, the best score, and a button and
	// a trophy for each minigame
	static partial void BuildSelectLevelSceneMinigames(GameObject root)
	{
		// This element is text only, so MenuElement gives it click offsets of 40 and 12.
		// NewContent returns the same element, which lets the state be set in one expression.
		NewContent(MenuElement<VD_HudMenuButtonOnlyTextWithNewContent>(root, "SelectLevelMinigames", 80f, false, true)).gameStateWhenPressed = GameState.ExtrasMenu;
		VD_HudButtonArcadeExtras arcade = Child(root, "ArcadeExtras", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudButtonArcadeExtras)).GetComponent<VD_HudButtonArcadeExtras>();
		// There are four 160 x 100 meshes, the first also serving as the normal mesh. The arcade
		// view and the best score below it take no touches.
		arcade.arcadeMeshes = new Mesh[] { GalleryQuad(160f, 100f), GalleryQuad(160f, 100f), GalleryQuad(160f, 100f), GalleryQuad(160f, 100f) };
		arcade.normalMesh = arcade.arcadeMeshes[0];
		arcade.positionOffsetY = 60f;
		arcade.isTouchable = false;
		MenuElement<VD_HudPuntuationExtras>(root, "PuntuationExtras", -20f, false, true).isTouchable = false;
		VD_HudButtonLoadLevelMinigame left = null;
		// One button per minigame goes in a row at y -70: x = -120 + 80 i gives -120, -40, 40 and
		// 120.
		for (int i = 0; i < minigames.Length; i++)
		{
			VD_HudButtonLoadLevelMinigame button = NewContent(Child(root, minigames[i] + "Button", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudButtonLoadLevelMinigame))
				.GetComponent<VD_HudButtonLoadLevelMinigame>());
			button.LevelToLoad = button.ArcadeName = minigames[i];
			button.MinigameEventToUnlock = (UnlockedMinigames)Enum.Parse(typeof(UnlockedMinigames), minigames[i]);
			button.UnviewedMinigameEventToClear = (ExtrasUnviewedMinigameEvents)Enum.Parse(typeof(ExtrasUnviewedMinigameEvents), minigames[i]);
			button.normalMesh = button.touchedMesh = button.selectedMesh = GalleryQuad(60f, 40f);
			button.LockedMesh = GalleryQuad(60f, 40f);
			button.TrophyBronce = GalleryQuad(16f, 16f);
			button.TrophyPlata = GalleryQuad(16f, 16f);
			button.TrophyOro = GalleryQuad(16f, 16f);
			button.positionOffsetX = -120f + 80f * i;
			button.positionOffsetY = -70f;
			// The trophy goes 30 right of its button's x offset, at world y -50, e.g. (-90, -50)
			// for the first. It is placed through transform.position, not through the HUD offsets.
			Child(root, minigames[i] + "Trophy", typeof(MeshFilter), typeof(MeshRenderer)).transform.position = new Vector3(button.positionOffsetX + 30f, -50f, 0f);
			// Left and right links chain the buttons in array order.
			if (left != null)
			{
				button.mLeftHudElement = left;
				left.mRightHudElement = button;
			}
			left = button;
		}
	}

	// Its "NewContent" badge
	static T NewContent<T>(T element) where T : VD_HudElement
	{
		// The badge is a mesh child named "NewContent". Returning the element lets callers keep
		// working on it in the same expression.
		Child(element.gameObject, "NewContent", typeof(MeshFilter), typeof(MeshRenderer));
		return element;
	}

	// What every minigame scene has: the controller (its medals and trophy), the score, the title, the lives, the trophy
	// and its flashes, and the end screen's label and way back to the Extras
	static T MinigameScene<T>(GameObject root, float bronze, float silver, float gold) where T : VD_MiniGameController
	{
		// The controller is added to root with the concrete type, so callers get T back to set its
		// own fields. The thresholds come per game, e.g. 100, 1000 and 3000 for Vaccumore.
		T game = Child(root, "MinigameController", typeof(T)).GetComponent<T>();
		game.mBronzeMedalPoints = bronze;
		game.mSilverMedalPoints = silver;
		game.mGoldMedalPoints = gold;
		game.mSpawnTrophyVelocity = 2000f;
		game.AnimationBronce = GalleryQuad(20f, 85f);
		game.AnimationPlata = GalleryQuad(20f, 85f);
		game.AnimationOro = GalleryQuad(20f, 85f);
		game.TrophyBronce = GalleryQuad(40f, 40f);
		game.TrophyPlata = GalleryQuad(40f, 40f);
		game.TrophyOro = GalleryQuad(40f, 40f);
		MinigameText<VD_HudPuntuationMinigame>(root, "Puntuaciones", HudAlignment.TopRight, 40f, 20f, null).isTouchable = false;
		HudQuad<VD_HudElementTextured>(root, "MinigameTitle", HudAlignment.Center, 0f, 40f, 200f, 60f);
		HudQuad<VD_HudElementTextured>(root, "MinigameLifeBase", HudAlignment.TopLeft, 50f, 20f, 100f, 24f);
		// Five life icons sit at x 20, 40, 60, 80 and 100 over the 100-wide life base at x 50, all
		// at y 20 from the top left.
		for (int i = 1; i <= 5; i++)
		{
			HudQuad<VD_HudElementTextured>(root, "MinigameLife" + i, HudAlignment.TopLeft, 20f * i, 20f, 16f, 16f);
		}
		MinigameText<VD_HudScoreLabel>(root, "ScoreLabel", HudAlignment.Center, 0f, 100f, null).isTouchable = false;
		// The exit text reuses the "SelectLevelMinigames" text id and loads the "SelectLevel"
		// scene.
		NewContent(MinigameText<VD_HudMenuButtonOnlyTextLoadMinigamesWithNewContent>(root, "MinigameExit", HudAlignment.Center, 0f, -100f, "SelectLevelMinigames")).LevelToLoad = "SelectLevel";
		Child(root, "FlagMiddle", typeof(MeshFilter), typeof(MeshRenderer)).transform.position = new Vector3(-100f, -40f, -5f);
		Child(root, "Trophy", typeof(MeshFilter), typeof(MeshRenderer)).transform.position = new Vector3(-100f, 20f, -5f);
		// Both flashes sit at the trophy's x and y with z -6, against -5 for the trophy and the
		// flag. Each gets one six-frame "Flash" animation.
		foreach (string flash in new[] { "FlagAnimation", "FlagMedalAnimation" })
		{
			Sprite(Child(root, flash, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_GraphicsSprite), typeof(VD_LogicTrophyAnimation)), "Flash")
				.transform.position = new Vector3(-100f, 20f, -6f);
		}
		return game;
	}

	// The animations of an object's sprite (VD_GraphicsSprite or with multiple atlases), six frames each
	static GameObject Sprite(GameObject go, params string[] animations)
	{
		// This throws if the object has no VD_GraphicsComponent. An animation's frame count can
		// still be changed afterwards, as BuildCustodissScene does.
		go.GetComponent<VD_GraphicsComponent>().animations = Array.ConvertAll(animations, a => new VD_GraphicsComponent.SpriteAnimation { name = a, frames = 6 });
		return go;
	}

	// A text of a minigame scene, from the "Menu" pack
	static T MinigameText<T>(GameObject parent, string name, HudAlignment alignment, float x, float y, string textID) where T : VD_HudText
	{
		// The text gets an "AssociatedText" TextMesh child and click offsets of 40 left and right
		// and 12 top and bottom, as MenuElement gives a text without a quad. Most callers pass a
		// null textID.
		T text = Child(parent, name, typeof(T)).GetComponent<T>();
		Child(text.gameObject, "AssociatedText", typeof(TextMesh));
		text.alignment = alignment;
		text.positionOffsetX = x;
		text.positionOffsetY = y;
		text.textID = textID;
		text.useCustomTextPack = true;
		text.textPackID = "Menu";
		text.clickQuadOffsetLeft = text.clickQuadOffsetRight = 40f;
		text.clickQuadOffsetTop = text.clickQuadOffsetBottom = 12f;
		return text;
	}

	// A quad on the HUD that takes no clicks
	static T HudQuad<T>(GameObject parent, string name, HudAlignment alignment, float x, float y, float width, float height) where T : VD_HudElement
	{
		// The quad is scaled to width by height and made untouchable. A caller that wants clicks
		// sets isTouchable back, as ButtonNextRound does.
		T quad = Child(parent, name, typeof(MeshFilter), typeof(MeshRenderer), typeof(T)).GetComponent<T>();
		quad.transform.localScale = new Vector3(width, height, 1f);
		quad.alignment = alignment;
		quad.positionOffsetX = x;
		quad.positionOffsetY = y;
		quad.isTouchable = false;
		return quad;
	}

	// Vaccumore: the foods come in along the rows of the three Vaccumores, whose suction zones pull them to their
	// mouths; the Fillior eats at the roof
	static void BuildVaccumoreScene()
	{
		GameObject root = new GameObject("Vaccumore");
		VD_MinigameVaccumoreLogic game = MinigameScene<VD_MinigameVaccumoreLogic>(root, 100f, 1000f, 3000f);
		game.mMinigameCursor = minigameCursor;
		// The held and released cursor both use the cursor object's own mesh.
		game.UnholdMouse = game.HoldMouse = minigameCursor.GetComponent<MeshFilter>().sharedMesh;
		game.TimerAddAliment = 20f;
		game.TimerAddSuckPowerVaccumoreA = 10f;
		game.TimerAddSuckPowerVaccumoreB = 12f;
		game.TimerAddSuckPowerVaccumoreC = 14f;
		game.VelocitySuckingInitial = 150f;
		game.VelocitySuckingModifier = 10f;
		game.TimerSpawnAlimentsInitial = 1f;
		game.TimerSpawnBonusMin = 20f;
		game.TimerSpawnBonusVariation = 10f;
		game.TimerIronStomach = 5f;
		game.MultiplicadorOnFire = 2;
		game.PenalizacionFillior = 200;
		MinigameText<VD_HudRoundsCounter>(root, "RoundsCounter", HudAlignment.TopRight, 40f, 50f, null).isTouchable = false;
		MinigameText<VD_HudMenuCounterMinigame>(root, "MenuCounter", HudAlignment.TopRight, 40f, 80f, null).isTouchable = false;
		VD_MinigameVaccumoreObjectManager objects = Child(root, "ObjectManager", typeof(VD_MinigameVaccumoreObjectManager)).GetComponent<VD_MinigameVaccumoreObjectManager>();
		// Foods 0 to 6 of vaccumoreAliments go to mAlimento1 to mAlimento7.
		objects.mAlimento1 = vaccumoreAliments[0];
		objects.mAlimento2 = vaccumoreAliments[1];
		objects.mAlimento3 = vaccumoreAliments[2];
		objects.mAlimento4 = vaccumoreAliments[3];
		objects.mAlimento5 = vaccumoreAliments[4];
		objects.mAlimento6 = vaccumoreAliments[5];
		objects.mAlimento7 = vaccumoreAliments[6];
		objects.mBonus = vaccumoreBonus;
		// The rows alternate: Up and Down keep their mouth at x -275 and Center at +275. That puts
		// each mouth 25 short of the suction zone's half width of 300.
		Vaccumore(root, "VaccumoreMinigameUp", new Vector3(75f, 150f, -6f), -275f);
		Vaccumore(root, "VaccumoreMinigameCenter", new Vector3(-75f, 50f, -6f), 275f);
		Vaccumore(root, "VaccumoreMinigameDown", new Vector3(75f, -10f, -6f), -275f);
		GameObject fillior = Sprite(Child(root, "Fillior", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicFilliorVaccumore)), "Idle", "Eat", "Die");
		fillior.transform.position = new Vector3(0f, 185f, -6f);
		// The Fillior's trigger is 600 x 30 at y 185 on the Fillior layer, as wide as the suction
		// zones.
		VD_PhysicsTrigger roof = fillior.GetComponent<VD_PhysicsTrigger>();
		roof.width = 600f;
		roof.height = 30f;
		roof.collisionLayer = CollisionLayer.Fillior;
		// Every minigame builder ends by adding its loader in the Minigame state.
		Loader("LevelLoader", GameState.Minigame);
	}

	// A Vaccumore: its suction zone (600 x 30 around it), its mouth at one end, its menu of six pictures over the mouth
	static void Vaccumore(GameObject root, string name, Vector3 zone, float mouthX)
	{
		VD_LogicPlayerVaccumore vaccumore = Child(root, name, typeof(VD_LogicPlayerVaccumore)).GetComponent<VD_LogicPlayerVaccumore>();
		vaccumore.transform.position = zone;
		VD_PhysicsTrigger suction = vaccumore.GetComponent<VD_PhysicsTrigger>();
		suction.width = 600f;
		suction.height = 30f;
		suction.collisionLayer = CollisionLayer.Vaccumore;
		vaccumore.mouth = Child(vaccumore.gameObject, "Mouth").transform;
		vaccumore.mouth.localPosition = new Vector3(mouthX, 0f, 0f);
		// The meshes come, in order, from the foods' own MeshFilters, so vaccumoreAliments must be
		// filled before this runs.
		vaccumore.alimentMeshes = Array.ConvertAll(vaccumoreAliments, a => a.GetComponent<MeshFilter>().sharedMesh);
		vaccumore.menuSlots = new Renderer[6];
		for (int i = 0; i < 6; i++)
		{
			vaccumore.menuSlots[i] = Child(vaccumore.gameObject, "Menu" + i, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<Renderer>();
			// There are six slots 16 apart, starting 40 left of the mouth and 24 up. For mouthX
			// -275 they sit at x -315, -299, -283, -267, -251 and -235.
			vaccumore.menuSlots[i].transform.localPosition = new Vector3(mouthX - 40f + 16f * i, 24f, 0f);
		}
	}

	// A food (or the bonus) of Vaccumore: a body that falls through the other foods, and its click area (behind the
	// HUD's buttons and texts) to drag it
	static GameObject VaccumoreFood(string name, Type logic)
	{
		GameObject food = Body(name, typeof(VD_PhysicsMovable), logic);
		// Foods start in the Die state, replacing the Disactivated state that Body set.
		food.GetComponent<VD_Logic>().initialState = VD_Logic.LogicState.Die;
		VD_HudElement drag = Child(food, "Drag", typeof(VD_HudElementDragable)).GetComponent<VD_HudElement>();
		// The drag area has offsets of 16 on every side around the food. Its zOrder of 50 matches
		// the launched elements' click areas.
		drag.clickQuadOffsetLeft = drag.clickQuadOffsetRight = drag.clickQuadOffsetTop = drag.clickQuadOffsetBottom = 16f;
		drag.zOrder = 50f;
		return food;
	}

	// Shyphonith: the player shoots what is launched from the bottom right; the multiplier's icons and countdown, the
	// bomb's flashes
	static void BuildShyphonithScene()
	{
		GameObject root = new GameObject("Shyphonith");
		VD_MiniGameShyphonithLogic game = MinigameScene<VD_MiniGameShyphonithLogic>(root, 500f, 1500f, 3000f);
		game.mMinigameCursor = minigameCursor;
		game.MinimaVelocidad = 75f;
		game.MaximaVariacionVelocidad = 15f;
		game.MinimoAngulo = 105f;
		game.MaximaVariacionAngulo = 30f;
		game.TimerCambioVelocidad = 10f;
		game.FactorCambioVelocidad = 0.2f;
		game.TiempoRespawnObjects = 0.6f;
		game.TiempoCambioRespawn = 10f;
		game.FactorCambioRespawn = 0.05f;
		game.MinimoTiempoRespawn = 0.3f;
		game.FactorTiempoVelocidadCaidaLibre = 2f;
		game.RangoProbabilidadTarget = 0.6f;
		game.RangoProbabilidadBonus = 0.8f;
		game.RangoProbabilidadBomb = 1f;
		MinigameText<VD_HudMultiplicadorCounter>(root, "MultiplicadorCounter", HudAlignment.TopLeft, 40f, 50f, null).isTouchable = false;
		HudQuad<VD_HudElementTextured>(root, "BoomFlash", HudAlignment.Center, 0f, 0f, 60f, 60f);
		// HudFlash is a 600 x 320 quad at the HUD centre that fades in and out at the same speed,
		// 3. BoomFlash above it is a 60 x 60 quad.
		VD_HudBackgroundTextureMinigame flash = HudQuad<VD_HudBackgroundTextureMinigame>(root, "HudFlash", HudAlignment.Center, 0f, 0f, 600f, 320f);
		flash.FadeInVelocity = flash.FadeOutVelocity = 3f;
		// This creates four icon objects, named e.g. "MinigameMultiplicadorIconx2" through
		// "MinigameMultiplicadorIconx8Extra".
		foreach (string icon in new[] { "x2", "x4", "x8", "x8Extra" })
		{
			Child(root, "MinigameMultiplicadorIcon" + icon, typeof(MeshFilter), typeof(MeshRenderer));
		}
		VD_MinigameShyphonithObjectManager objects = Child(root, "ObjectManager", typeof(VD_MinigameShyphonithObjectManager)).GetComponent<VD_MinigameShyphonithObjectManager>();
		// The manager's mBox field takes the Target prefab.
		objects.mBox = shyphonithTarget;
		objects.mBonus = shyphonithBonus;
		objects.mBomba = shyphonithBomb;
		GameObject player = Child(root, "Shyphonith", typeof(VD_LogicPlayerShyphonith));
		// The player sits at (-200, -100, -5); its shot child starts Disactivated.
		player.transform.position = new Vector3(-200f, -100f, -5f);
		Sprite(Child(player, "Sprite", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_GraphicsSpriteWithMultipleAtlas)), "Idle", "AttackStart", "AttackIdle", "AttackShoot");
		Child(player, "Shoot", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicShyphonithShoot)).GetComponent<VD_Logic>().initialState = VD_Logic.LogicState.Disactivated;
		Loader("LevelLoader", GameState.Minigame);
	}

	// Custodiss: the targets and friends walk on the floor before the Custodiss, whose arms strike on their sides and head
	// in the middle; between rounds the steel blinds close over the round's results
	static void BuildCustodissScene()
	{
		GameObject root = new GameObject("Custodiss");
		VD_MiniGameCustodissLogic game = MinigameScene<VD_MiniGameCustodissLogic>(root, 1000f, 3000f, 6000f);
		game.mPuntuacionPorTarget = 100;
		game.mPuntuacionPorRonda = 500;
		game.mPuntuacionPorTimer = 20;
		game.mPuntuacionPorAccuracy = 300f;
		game.mMinVelocity = 40f;
		game.mSumRandomVelocity = 40f;
		// Terrain makes a new object that is not parented to root: a 1200 x 96 all-white floor
		// centred at y -160.
		Terrain("Floor", new Vector3(0f, -160f, 0f), 1200f, 96f, Texture(120, 10, (x, y) => White));
		GameObject head = Sprite(Child(root, "CustodissMinigame", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicCustodissHeadCustodiss)), "Alert", "AttackStart", "AttackEnd");
		head.transform.position = new Vector3(0f, -100f, -4.55f);
		head.GetComponent<VD_Logic>().initialState = VD_Logic.LogicState.Alert;
		// With two arguments this calls the two-argument Zone below, not the three-argument one
		// used by the levels. It makes the zone 80 wide, 40 high and on the Static layer.
		Zone(head, 80f);
		// Index 1 is "AttackStart" in the order passed to Sprite above; it gets 8 frames instead
		// of Sprite's 6.
		head.GetComponent<VD_GraphicsComponent>().animations[1].frames = 8;
		foreach (string side in new[] { "Left", "Right" })
		{
			GameObject arm = Child(head, "Arm " + side);
			// The arms sit 140 left and right of the head, each with a 120-wide zone against the
			// head's 80.
			arm.transform.localPosition = new Vector3(side == "Left" ? -140f : 140f, 0f, 0f);
			GameObject top = Sprite(Child(arm, "Arm " + side + " Top", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicCustodissArmCustodiss)), "Idle", "Alert", "Attack");
			top.transform.localPosition = Vector3.zero;
			top.GetComponent<VD_Logic>().initialState = VD_Logic.LogicState.Alert;
			Zone(top, 120f);
		}
		// The eye sits 40 above the head and 0.1 lower in z.
		Child(head, "Eye", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicCustodissEyeCustodiss)).transform.localPosition = new Vector3(0f, 40f, -0.1f);
		VD_MiniGameCustodissObjectManager objects = Child(root, "ObjectManager", typeof(VD_MiniGameCustodissObjectManager)).GetComponent<VD_MiniGameCustodissObjectManager>();
		objects.target = custodissTarget;
		objects.friend = custodissFriend;
		foreach (string quad in new[] { "SteelBlindUp", "SteelBlindDown", "RecountQuad" })
		{
			Child(root, quad, typeof(MeshFilter), typeof(MeshRenderer));
		}
		foreach (string tutorial in new[] { "Down", "Left", "Right" })
		{
			Child(root, "TutorialMinigame" + tutorial, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicTutorialCrawlaggar));
		}
		// the round's HUD: its time and number; the results: kills, time, accuracy and points, and the next round's button
		MinigameText<VD_HudRoundCounter>(root, "RoundCounter", HudAlignment.TopLeft, 60f, 20f, null).isTouchable = false;
		MinigameText<VD_HudRoundsCounter>(root, "RoundsCounter", HudAlignment.TopLeft, 60f, 50f, null).isTouchable = false;
		HudQuad<VD_HudElementTextured>(root, "TimeRoundLogo", HudAlignment.TopLeft, 20f, 20f, 16f, 16f);
		MinigameText<VD_HudRoundsCounter>(root, "RoundsBetweenRoundCounter", HudAlignment.Center, 0f, 80f, null).isTouchable = false;
		MinigameText<VD_HudKillCounter>(root, "KillsCounter", HudAlignment.Center, 40f, 40f, null).isTouchable = false;
		MinigameText<VD_HudTimeCounter>(root, "TimeCounter", HudAlignment.Center, 40f, 10f, null).isTouchable = false;
		MinigameText<VD_HudAccuracyCounter>(root, "AccuracyCounter", HudAlignment.Center, 40f, -20f, null).isTouchable = false;
		MinigameText<VD_HudPointsInRound>(root, "TotalCounter", HudAlignment.Center, 40f, -50f, null).isTouchable = false;
		// Each logo lines up with its counter. y = 40 - 30 i gives 40, 10, -20 and -50, the rows
		// of the kills, time, accuracy and total counters at x 40, with the logos at x -40.
		string[] logos = { "KillsLogo", "TimeCounterLogo", "AccuracyLogo", "TotalCounterLogo" };
		for (int i = 0; i < logos.Length; i++)
		{
			HudQuad<VD_HudElementTextured>(root, logos[i], HudAlignment.Center, -40f, 40f - 30f * i, 40f, 16f);
		}
		VD_HudButtonNextRound next = HudQuad<VD_HudButtonNextRound>(root, "ButtonNextRound", HudAlignment.Center, 0f, -80f, 80f, 24f);
		// HudQuad turned touch off, so it is set back on for this button.
		next.isTouchable = true;
		next.normalMesh = next.touchedMesh = next.selectedMesh = next.GetComponent<MeshFilter>().sharedMesh;
		Loader("LevelLoader", GameState.Minigame);
	}

	// An object's trigger: a zone this wide on the floor around it
	static void Zone(GameObject go, float width)
	{
		// The height is fixed at 40 and the layer at Static; only the width varies.
		VD_PhysicsTrigger zone = go.GetComponent<VD_PhysicsTrigger>();
		zone.width = width;
		zone.height = 40f;
		zone.collisionLayer = CollisionLayer.Static;
	}

	// Crawlaggar: it runs on the floor while the screens, clouds and mountains go by with the boxes, spikes and coins
	static void BuildCrawlaggarScene()
	{
		GameObject root = new GameObject("Crawlaggar");
		MinigameScene<VD_MiniGameCrawlaggarLogic>(root, 2000f, 5000f, 10000f);
		// The floor is 1200 x 94 at y -120 and, as in Custodiss, sits outside root.
		Terrain("Floor", new Vector3(0f, -120f, 0f), 1200f, 94f, Texture(120, 10, (x, y) => White));
		GameObject player = Child(root, "CrawlaggarMinigame", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_PhysicsMovable));
		player.transform.position = new Vector3(-150f, -57f, -6.5f);
		// Each group holds three children, e.g. "Screens0" to "Screens2", all at one position: y 0
		// for "Screens" and -100 for "ScreenWithTerrain", both at z 1.
		foreach (string screens in new[] { "Screens", "ScreenWithTerrain" })
		{
			GameObject parent = Child(root, screens);
			for (int i = 0; i < 3; i++)
			{
				Child(parent, screens + i, typeof(MeshFilter), typeof(MeshRenderer)).transform.position = new Vector3(0f, screens == "Screens" ? 0f : -100f, 1f);
			}
		}
		for (int i = 0; i < 2; i++)
		{
			// Unity throws when an object is given a tag that the project's tag list does not
			// define, so both tags must exist there.
			Child(root, "Cloud" + i, typeof(MeshFilter), typeof(MeshRenderer)).tag = "MinigameCrawlaggarNube";
			Child(root, "Mountain" + i, typeof(MeshFilter), typeof(MeshRenderer)).tag = "MinigameCrawlaggarMountain";
		}
		VD_MiniGameCrawLaggarScreensManager screensManager = Child(root, "ScreensManager", typeof(VD_MiniGameCrawLaggarScreensManager)).GetComponent<VD_MiniGameCrawLaggarScreensManager>();
		screensManager.mBox = crawlaggarBox;
		screensManager.mSpikes = crawlaggarSpikes;
		screensManager.mCoins = crawlaggarCoin;
		Loader("LevelLoader", GameState.Minigame);
	}

	// A prefab of a body (24 x 24; a moving one goes through the others, a trigger is met by them) with its logic, out of
	// play at first
	static GameObject Body(string name, Type body, Type logic)
	{
		GameObject go = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer), body, logic);
		Blank(go);
		VD_Physics physics = go.GetComponent<VD_Physics>();
		physics.width = physics.height = 24f;
		// The spikes and the coin take the trigger branch. The target, friend, box and foods
		// instead skip collisions with the Standard layer.
		if (physics is VD_PhysicsTrigger)
		{
			physics.collisionLayer = CollisionLayer.Static;
		}
		else
		{
			physics.doNotCollisionWith.Add(CollisionLayer.Standard);
		}
		// Every body starts Disactivated; VaccumoreFood sets its foods to Die afterwards.
		go.GetComponent<VD_Logic>().initialState = VD_Logic.LogicState.Disactivated;
		return go;
	}

	// A launched element's prefab: its flight, its click area (behind the HUD's buttons and texts)
	// and its explosion
	static GameObject LaunchedElement(string name, VD_LogicLaunchedShyphonith.ElementType type)
	{
		GameObject element = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_PhyBoxShyphonith), typeof(VD_LogicLaunchedShyphonith));
		Blank(element);
		VD_LogicLaunchedShyphonith logic = element.GetComponent<VD_LogicLaunchedShyphonith>();
		// One layout serves all three launched types; only this type field differs.
		logic.type = type;
		logic.initialState = VD_Logic.LogicState.Disactivated;
		VD_HudElement click = Child(element, "Click", typeof(VD_HudElementShyphonithMinigame)).GetComponent<VD_HudElement>();
		// The click area has offsets of 16 on each side and zOrder 50, like the foods' drag areas.
		click.clickQuadOffsetLeft = click.clickQuadOffsetRight = click.clickQuadOffsetTop = click.clickQuadOffsetBottom = 16f;
		click.zOrder = 50f;
		// The explosion child gets the same flash components and the single "Flash" animation as
		// the trophy flashes.
		Sprite(Child(element, "Explosion", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_GraphicsSprite), typeof(VD_LogicTrophyAnimation)), "Flash");
		return element;
	}
}
