using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The minigames: chosen in the Extras of the select-level screen, Vaccumore and Shyphonith played through their
// controllers, and the rules of the points, the medals and the menus
public class MinigameTests
{
	internal static VD_HudElement Hud(string name) => VD_HudManager.Instance.GetHudElement(name);
	internal static bool Shown(string name) => VD_HudManager.Instance.HasHudElement(name);
	/// <summary>
	/// The badge is the renderer of the button's "NewContent" child.
	/// </summary>
	internal static bool Badge(string name) => Hud(name).transform.FindChild("NewContent").GetComponent<Renderer>().enabled;
	internal static VD_MiniGameController Game => VD_MiniGameController.Instance;
	internal static GameState State => VD_MenuManager.Instance.GetGameState();
	/// <summary>
	/// The enabled life icons MinigameLife1 to MinigameLife5, from 0 to 5.
	/// </summary>
	internal static int Lives => Enumerable.Range(1, 5).Count(i => Hud("MinigameLife" + i).GetComponent<Renderer>().enabled);

	// A HUD place on the screen, and a world place (as the game camera shows it) on the HUD
	internal static Vector2 ScreenOf(Vector3 hud) => new Vector2(VD_HudManager.Instance.HudToScreenClickX(hud.x), VD_HudManager.Instance.HudToScreenClickY(hud.y));
	/// <summary>
	/// E.g. camera at (100, 0), half HUD (480, 320): world (110, 20) is at HUD (490, 340).
	/// </summary>
	internal static Vector3 HudOf(Vector3 world) => world - VD_GameCamera.Instance.transform.position + (Vector3)VD_HudManager.Instance.halfHudSize;

	internal static void Touch(Vector2 at, TouchPhase phase)
	{
		// One finger, id 0; each touch phase takes one frame.
		Host.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
		Host.Frame();
	}

	internal static void Tap(string name)
	{
		Vector2 at = ScreenOf(Hud(name).quad.center);
		Touch(at, TouchPhase.Began);
		Touch(at, TouchPhase.Ended);
	}

	internal static void Press(KeyCode key) => PlayerInput.Press(key);

	// Frames until it holds, a minute of game at most
	internal static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 3600 && !condition(); i++)
		{
			Host.Frame();
		}
		// A timeout fails here, since the condition is checked once more.
		Assert.True(condition());
	}

	// A profile that has played the first level and has these minigames unlocked and new, in the full game or the demo
	internal static void Boot(string data, bool demo, params UnlockedMinigames[] unlocked)
	{
		GameHost.Boot(data);
		VD_ProfileManager profiles = VD_ProfileManager.Instance;
		profiles.CreateProfile("Ann", 0);
		// The profile and the menu both at 101, so Play goes to SelectLevelWorld1.
		profiles.UpdateSelectedProfileLevel(101, true);
		VD_MenuManager.Instance.SetCurrentLevelNumber(101);
		foreach (UnlockedMinigames minigame in unlocked)
		{
			profiles.SetUnlockedMinigameHappened(minigame);
			// The cast relies on the two enums sharing their values.
			profiles.SetUnviewedMinigame((ExtrasUnviewedMinigameEvents)minigame);
		}
		// isDemo is set after the boot.
		VD_GameWorldManager.Instance.isDemo = demo;
	}

	// From the main menu to the select-level screen, then its Extras
	internal static void OpenExtras()
	{
		Tap("PlayButton");
		GameHost.Frames(60);
		Assert.Equal(GameState.SelectLevelWorld1, State);
		Tap("SelectLevelMinigames");
		Assert.Equal(GameState.ExtrasMenu, State);
	}

	// From the Extras into a minigame, up to the end of its intro
	internal static void Play(string minigame)
	{
		Tap(minigame + "Button");
		GameHost.Frames(60);
		Assert.Equal(minigame, Application.loadedLevelName);
		Assert.Equal(GameState.Minigame, State);
		// The title shows with no score yet: that is the intro, which the Until waits out.
		Assert.True(Shown("MinigameTitle") && !Shown("Puntuaciones"));
		Until(() => Shown("Puntuaciones"));
	}

	// The medal a score earns: bronze, silver or gold from their points up, or none ("A")
	internal static string Medal(float score)
	{
		// Checked from gold down: with bronze 500, silver 1500 and gold 3000, 1600 gives "plata"
		// and 400 gives "A".
		return score >= Game.mGoldMedalPoints ? "oro" : score >= Game.mSilverMedalPoints ? "plata" : score >= Game.mBronzeMedalPoints ? "bronce" : "A";
	}

	// Points as the Extras write them: 1.250
	internal static string Points(float score) => ((int)score).ToString("#,0", new System.Globalization.CultureInfo("de-DE"));

	// Shyphonith: the launched elements flying, and those of a type on the screen away from the others
	static List<VD_LogicLaunchedShyphonith> Flying() =>
		UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicLaunchedShyphonith)).Cast<VD_LogicLaunchedShyphonith>().Where(e => e.GetCurrentState() == VD_Logic.LogicState.Idle).ToList();

	/// <summary>
	/// On screen (y above -120, x below 250) and more than 48 from every other flying element, so a
	/// tap cannot land on a neighbour.
	/// </summary>
	static List<VD_LogicLaunchedShyphonith> Flying(VD_LogicLaunchedShyphonith.ElementType type) =>
		Flying().Where(e => e.type == type && e.transform.position.y > -120f && e.transform.position.x < 250f
			&& Flying().All(o => o == e || Vector3.Distance(o.transform.position, e.transform.position) > 48f)).ToList();

	// Waits for one on the screen and shoots it (a press on it)
	static void Shoot(VD_LogicLaunchedShyphonith.ElementType type)
	{
		Until(() => Flying(type).Count > 0);
		// The tap goes to the element's HUD child by its name.
		Tap(Flying(type)[0].GetComponentInChildren<VD_HudElementShyphonithMinigame>().name);
	}

	[Fact]
	public void ShyphonithFromTheExtrasShootsScoresMultipliesLosesItsLivesToBombsAndKeepsTheBest()
	{
		string data = GameHost.NewDataFolder();
		Boot(data, false, UnlockedMinigames.Shyphonith);
		OpenExtras();
		// Vaccumore is locked; Shyphonith is new, and shows on the arcade screen once chosen
		Assert.False(Hud("VaccumoreButton").isTouchable);
		Assert.True(Badge("ShyphonithButton"));
		Press(KeyCode.RightArrow);
		// The arcade meshes are indexed by the UnlockedMinigames value.
		Assert.Same(VD_HudButtonArcadeExtras.Instance.arcadeMeshes[(int)UnlockedMinigames.Shyphonith], Hud("ArcadeExtras").GetComponent<MeshFilter>().sharedMesh);
		Play("Shyphonith");
		Assert.False(VD_GameWorldManager.Instance.UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents.Shyphonith));
		VD_MiniGameShyphonithLogic game = (VD_MiniGameShyphonithLogic)Game;

		// a target shot scores, with the shot's beam; a bonus doubles the points for ten seconds
		Shoot(VD_LogicLaunchedShyphonith.ElementType.Target);
		// 50 for a target; under the bonus the next target gives 100, so 150 in all.
		Assert.Equal(50f, game.GetPuntuation());
		Assert.True(GameObject.Find("Shoot").GetComponent<Renderer>().enabled);
		Shoot(VD_LogicLaunchedShyphonith.ElementType.Bonus);
		// Just after the bonus shot nearly all of its ten seconds are left.
		Assert.True(game.GetMultiplicadorTime() > 9f);
		Shoot(VD_LogicLaunchedShyphonith.ElementType.Target);
		Assert.Equal(150f, game.GetPuntuation());

		// Escape pauses: nothing flies on; the resume button goes back
		Press(KeyCode.Escape);
		Assert.Equal(GameState.PauseMinigameSettingsMenu, State);
		Vector3[] places = UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicLaunchedShyphonith)).Select(e => ((Component)e).transform.position).ToArray();
		GameHost.Frames(30);
		Assert.Equal(places, UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicLaunchedShyphonith)).Select(e => ((Component)e).transform.position).ToArray());
		Tap("MinigameResumeButton");
		Assert.Equal(GameState.Minigame, State);

		// a bomb shot flashes the screen red, blows up the targets flying and costs a life; the last life ends the game
		for (int lives = 4; lives >= 0; lives--)
		{
			// The last flash must be gone first, so the opaque check below sees the new flash.
			Until(() => !Shown("HudFlash") || ((VD_HudElementTextured)Hud("HudFlash")).IsHidden());
			Until(() => Flying(VD_LogicLaunchedShyphonith.ElementType.Bomb).Count > 0);
			// The targets are taken before the shot; after it each one's trophy animation must be
			// in Walk.
			List<VD_LogicLaunchedShyphonith> targets = Flying().FindAll(e => e.type == VD_LogicLaunchedShyphonith.ElementType.Target);
			Shoot(VD_LogicLaunchedShyphonith.ElementType.Bomb);
			Assert.True(((VD_HudLoading)Hud("HudFlash")).IsOpaque());
			Assert.Equal(lives, Lives);
			Assert.All(targets, t => Assert.Equal(VD_Logic.LogicState.Walk, t.GetComponentInChildren<VD_LogicTrophyAnimation>().GetCurrentState()));
		}
		Until(() => State == GameState.MinigameFinish);
		Assert.True(Shown("ScoreLabel"));
		float score = game.GetPuntuation();
		Assert.Equal((int)score, VD_ProfileManager.Instance.GetMinigamePoints("Shyphonith"));
		Assert.Equal(Medal(score), VD_ProfileManager.Instance.GetMinigameTrophy("Shyphonith"));

		// back in the Extras the trophy and the best score show; they are in the saved profile
		Tap("MinigameExit");
		GameHost.Frames(60);
		Assert.Equal(GameState.ExtrasMenu, State);
		Press(KeyCode.RightArrow);
		Assert.Equal(Points(score), ((VD_HudText)Hud("PuntuationExtras")).GetTextMesh().text);
		Assert.Equal(score >= game.mBronzeMedalPoints, GameObject.Find("ShyphonithTrophy").GetComponent<Renderer>().enabled);
		Assert.Empty(Host.LoggedErrors);
		// After a reboot on the same folder the best comes back from the saved profile.
		GameHost.Boot(data);
		Assert.Equal((int)score, VD_ProfileManager.Instance.GetMinigamePoints("Shyphonith"));
	}

	// Vaccumore: the foods a Vaccumore's menu shows
	static string[] MenuOf(VD_LogicPlayerVaccumore vaccumore) =>
		vaccumore.menuSlots.Where(s => s.enabled).Select(s => "Alimento" + (Array.IndexOf(vaccumore.alimentMeshes, s.GetComponent<MeshFilter>().sharedMesh) + 1)).ToArray();

	static VD_LogicPlayerVaccumore[] Vaccumores => new[] { "Up", "Center", "Down" }.Select(v => GameObject.Find("VaccumoreMinigame" + v).GetComponent<VD_LogicPlayerVaccumore>()).ToArray();

	static VD_MinigameVaccumoreObjectManager Objects => (VD_MinigameVaccumoreObjectManager)UnityEngine.Object.FindObjectOfType(typeof(VD_MinigameVaccumoreObjectManager));

	// The object manager throws one food (the test holds its throws back); it is sucked in to the screen
	static VD_LogicAlimentVaccumore NextFood()
	{
		VD_MinigameVaccumoreObjectManager objects = Objects;
		Func<VD_LogicAlimentVaccumore[]> shown = () => UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicAlimentVaccumore)).Cast<VD_LogicAlimentVaccumore>().Where(f => f.GetComponent<Renderer>().enabled).ToArray();
		VD_LogicAlimentVaccumore[] before = shown();
		// A zero timer for one frame throws one food, and 1000 holds the next throws back; Single
		// fails on zero or two new foods.
		objects.SetSpawnAlimentsTimer(0f);
		Host.Frame();
		objects.SetSpawnAlimentsTimer(1000f);
		VD_LogicAlimentVaccumore food = shown().Except(before).Single();
		// The food is dragged only once it is within 250 of x = 0.
		Until(() => Mathf.Abs(food.transform.position.x) < 250f);
		return food;
	}

	// A new food that some menu wants (wanted) or does not, and that Vaccumore; the other foods go to the Fillior
	static VD_LogicPlayerVaccumore NextFoodFor(bool wanted, out VD_LogicAlimentVaccumore food)
	{
		while (true)
		{
			// A lambda cannot use an out parameter, so the food is also held in the local next.
			VD_LogicAlimentVaccumore next = food = NextFood();
			VD_LogicPlayerVaccumore eater = Vaccumores.FirstOrDefault(v => MenuOf(v).Contains(next.alimentoName) == wanted);
			if (eater != null)
			{
				return eater;
			}
			// A food no Vaccumore fits goes to the Fillior so the loop can draw another.
			ToRoof(next);
		}
	}

	// Drags a food by its click area to a place of the world and lets it go there, where it is eaten
	static void Drag(Component food, Vector3 to)
	{
		// The touch starts on the food's drag handle, moves to the target in one step and ends
		// there.
		Touch(ScreenOf(Hud(food.GetComponentInChildren<VD_HudElementDragable>().name).quad.center), TouchPhase.Began);
		Vector2 at = ScreenOf(HudOf(to));
		Touch(at, TouchPhase.Moved);
		Touch(at, TouchPhase.Ended);
		Until(() => !food.GetComponent<Renderer>().enabled);
	}

	// To the Fillior at the roof, once it has eaten the last one
	static void ToRoof(Component food)
	{
		VD_LogicFilliorVaccumore fillior = (VD_LogicFilliorVaccumore)UnityEngine.Object.FindObjectOfType(typeof(VD_LogicFilliorVaccumore));
		// Waits for the Fillior to be Idle, as it takes no food before.
		Until(() => fillior.GetCurrentState() == VD_Logic.LogicState.Idle);
		Drag(food, fillior.transform.position);
	}

	[Fact]
	public void VaccumoreFromTheExtrasEatsTheDraggedFoodsAsTheMenusSayAndEndsWhenTheLivesAreGone()
	{
		string data = GameHost.NewDataFolder();
		Boot(data, false, UnlockedMinigames.Vaccumore);
		OpenExtras();
		Play("Vaccumore");
		Objects.SetSpawnAlimentsTimer(1000f);
		Assert.True(Shown("MenuCounter") && Shown("RoundsCounter"));
		Assert.All(Vaccumores, v => Assert.Equal(6, MenuOf(v).Length));

		// the Fillior at the roof takes a food and points (none yet); a food of a menu dragged to that Vaccumore's
		// mouth is eaten: it scores and leaves the menu
		VD_LogicAlimentVaccumore food;
		VD_LogicPlayerVaccumore eater = NextFoodFor(true, out food);
		int wanted = MenuOf(eater).Count(a => a == food.alimentoName);
		Drag(food, eater.mouth.position);
		Assert.Equal(100f, Game.GetPuntuation());
		Assert.Equal(wanted - 1, MenuOf(eater).Count(a => a == food.alimentoName));
		ToRoof(NextFood());
		// After the Fillior takes a food the score is back to 0.
		Assert.Equal(0f, Game.GetPuntuation());

		// the pause's restart plays it again from the intro
		Press(KeyCode.Escape);
		Tap("MinigameRestartButton");
		GameHost.Frames(60);
		Assert.Equal(GameState.Minigame, State);
		Assert.True(Shown("MinigameTitle") && !Shown("Puntuaciones"));
		Until(() => Shown("Puntuaciones"));
		// the test throws the foods; no bonus comes to give an iron stomach while the lives are counted
		Objects.InitializeValues(1000f, 1000f, 0f);
		Assert.Equal(5, Lives);
		Assert.Equal(0f, Game.GetPuntuation());

		// a food fed to a Vaccumore that does not want it costs a life (one that all want scores); the last life ends
		// the game with the medal of the score, kept as the best
		eater = NextFoodFor(true, out food);
		Drag(food, eater.mouth.position);
		// The score starts at 100 from the wanted food above.
		float score = 100f;
		while (Lives > 0)
		{
			food = NextFood();
			// A Vaccumore whose menu lacks the food; with none, every menu has it and any mouth
			// scores 100.
			eater = Vaccumores.FirstOrDefault(v => !MenuOf(v).Contains(food.alimentoName));
			int lives = Lives;
			if (eater != null)
			{
				Drag(food, eater.mouth.position);
				Assert.Equal(lives - 1, Lives);
			}
			else
			{
				Drag(food, Vaccumores[0].mouth.position);
				score += 100f;
			}
			Assert.Equal(score, Game.GetPuntuation());
		}
		Until(() => State == GameState.MinigameFinish);
		// 240 frames for the end's medal animation before the trophy is checked.
		GameHost.Frames(240);
		Assert.Equal(Medal(score), VD_ProfileManager.Instance.GetMinigameTrophy("Vaccumore"));
		Assert.Equal(score >= Game.mBronzeMedalPoints, GameObject.Find("Trophy").GetComponent<Renderer>().enabled);
		Tap("MinigameExit");
		GameHost.Frames(60);
		Assert.Equal(Points(score), ((VD_HudText)Hud("PuntuationExtras")).GetTextMesh().text);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheExtrasAreClosedInTheDemoOrWithNoMinigameAndMarkTheLockedAndTheNewOnes()
	{
		// the demo: the select-level screen's button to the Extras is greyed and takes no touch
		Boot(GameHost.NewDataFolder(), true, UnlockedMinigames.Vaccumore);
		Tap("PlayButton");
		GameHost.Frames(60);
		Assert.False(Hud("SelectLevelMinigames").isTouchable);
		Assert.False(Badge("SelectLevelMinigames"));
		Tap("SelectLevelMinigames");
		Assert.Equal(GameState.SelectLevelWorld1, State);

		// the full game: open, with its badge while a minigame is new; none unlocked: closed
		VD_GameWorldManager.Instance.isDemo = false;
		// Going to the Extras and back makes the select-level screen show its button again with
		// the new settings.
		VD_MenuManager.Instance.SetGameState(GameState.ExtrasMenu);
		VD_MenuManager.Instance.SetGameState(GameState.SelectLevelWorld1);
		Assert.True(Hud("SelectLevelMinigames").isTouchable);
		Assert.True(Badge("SelectLevelMinigames"));
		// The new profile has no minigame unlocked, which closes the button.
		VD_ProfileManager.Instance.CreateProfile("Bob", 1);
		VD_MenuManager.Instance.SetGameState(GameState.ExtrasMenu);
		VD_MenuManager.Instance.SetGameState(GameState.SelectLevelWorld1);
		Assert.False(Hud("SelectLevelMinigames").isTouchable);

		// in the Extras a locked minigame shows its lock and loads nothing; an unlocked one seen before has no badge
		VD_ProfileManager.Instance.SetUnlockedMinigameHappened(UnlockedMinigames.Vaccumore);
		VD_MenuManager.Instance.SetGameState(GameState.ExtrasMenu);
		VD_HudButtonLoadLevelMinigame shyphonith = (VD_HudButtonLoadLevelMinigame)Hud("ShyphonithButton");
		Assert.Same(shyphonith.LockedMesh, shyphonith.GetComponent<MeshFilter>().sharedMesh);
		Assert.False(shyphonith.isTouchable);
		Assert.True(Hud("VaccumoreButton").isTouchable);
		Assert.False(Badge("VaccumoreButton"));
		Tap("ShyphonithButton");
		GameHost.Frames(60);
		// The locked button loads nothing: the scene is still "SelectLevel".
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void PointsTakeTheMultiplierForTenSecondsPenaltiesStopAtZeroAndOnlyABetterEndKeepsItsMedal()
	{
		Boot(GameHost.NewDataFolder(), false, UnlockedMinigames.Shyphonith);
		OpenExtras();
		Press(KeyCode.RightArrow);
		Play("Shyphonith");
		VD_MiniGameShyphonithLogic game = (VD_MiniGameShyphonithLogic)Game;
		Game.ForcePuntuation(0);
		for (int i = 0; i < 4; i++)
		{
			// Four multipliers stacked; SetPuntuationWithoutMultiplier's 5 is not multiplied, the
			// other two calls are.
			game.SetMultiplicador(Vector3.zero);
		}
		Game.SetPuntuation(10);
		Game.SetPuntuationWithoutMultiplier(5);
		Game.SetPuntuation();
		Assert.Equal(93f, Game.GetPuntuation());
		// A penalty larger than the score leaves 0, never a negative score.
		Game.SetPenalization(100);
		Assert.Equal(0f, Game.GetPuntuation());
		// 600 frames are ten seconds: the multiplier is gone and 10 scores 10.
		GameHost.Frames(600);
		Game.SetPuntuation(10);
		Assert.Equal(10f, Game.GetPuntuation());

		// an end (bronze 500, silver 1500, gold 3000) keeps the score and its medal when it is better than the best
		int[] scores = { 400, 1600, 1000, 3000 };
		// 1000 after a best of 1600 keeps 1600 and "plata"; 400, under bronze's 500, gives "A".
		int[] best = { 400, 1600, 1600, 3000 };
		string[] medals = { "A", "plata", "plata", "oro" };
		for (int i = 0; i < scores.Length; i++)
		{
			if (i > 0)
			{
				Tap("MinigameExit");
				GameHost.Frames(60);
				Play("Shyphonith");
			}
			Game.ForcePuntuation(scores[i]);
			Game.FinishMinigame();
			// A penalty after the finish leaves the score unchanged.
			Game.SetPenalization(100);
			Until(() => State == GameState.MinigameFinish);
			Assert.Equal(scores[i], (int)Game.GetPuntuation());
			Assert.Equal(best[i], VD_ProfileManager.Instance.GetMinigamePoints("Shyphonith"));
			Assert.Equal(medals[i], VD_ProfileManager.Instance.GetMinigameTrophy("Shyphonith"));
		}
		// the medal's animation fills the bars up to the gold trophy
		GameHost.Frames(360);
		Assert.Same(Game.TrophyOro, GameObject.Find("Trophy").GetComponent<MeshFilter>().sharedMesh);
		Assert.True(GameObject.Find("Trophy").GetComponent<Renderer>().enabled);
		Assert.Empty(Host.LoggedErrors);
	}

	// The object manager throws a food of a type (one of its hidden ones) straight into a Vaccumore's mouth
	static void Feed(VD_LogicPlayerVaccumore vaccumore, string aliment)
	{
		VD_LogicAlimentVaccumore food = UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicAlimentVaccumore)).Cast<VD_LogicAlimentVaccumore>()
			.First(f => f.alimentoName == aliment && !f.GetComponent<Renderer>().enabled);
		// Activated, put at the mouth without collision checks, then shown; hidden again once
		// eaten.
		food.Activate();
		food.GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(vaccumore.mouth.position);
		food.GetComponent<Renderer>().enabled = true;
		Until(() => !food.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void AWholeMenuGivesALifeAndANewMenuTheBonusLetsAVaccumoreEatAnythingForDoubleAndEveryFoodIsThrown()
	{
		Boot(GameHost.NewDataFolder(), false, UnlockedMinigames.Vaccumore);
		OpenExtras();
		Play("Vaccumore");
		Objects.SetSpawnAlimentsTimer(1000f);
		// the object manager throws any food the menus can have, the last one too
		Assert.Equal(new[] { "Alimento1", "Alimento2", "Alimento3", "Alimento4" }, Enumerable.Range(0, 100).Select(i => Objects.GenerateOneAliment()).Distinct().OrderBy(a => a));

		// a food not on a Vaccumore's menu costs a life; its whole menu eaten gives it back, and a new menu
		VD_LogicPlayerVaccumore down = Vaccumores[2];
		// The first of Alimento1 to Alimento7 that is not on the lower Vaccumore's menu.
		Func<string> unwanted = () => Enumerable.Range(1, 7).Select(i => "Alimento" + i).First(a => !MenuOf(down).Contains(a));
		Feed(down, unwanted());
		Assert.Equal(4, Lives);
		foreach (string aliment in MenuOf(down))
		{
			Feed(down, aliment);
		}
		Assert.Equal(5, Lives);
		Assert.Equal(6, MenuOf(down).Length);
		Assert.Equal("1", ((VD_HudText)Hud("MenuCounter")).GetTextMesh().text);
		// Six foods of the menu at 100 each.
		Assert.Equal(600f, Game.GetPuntuation());

		// the bonus eaten: for five seconds any food scores double, then a food not on the menu costs a life again
		VD_LogicBonusVaccumore bonus = (VD_LogicBonusVaccumore)UnityEngine.Object.FindObjectOfType(typeof(VD_LogicBonusVaccumore));
		bonus.Activate();
		bonus.GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(down.mouth.position);
		bonus.GetComponent<Renderer>().enabled = true;
		Until(() => !bonus.GetComponent<Renderer>().enabled);
		Feed(down, unwanted());
		// 600 plus 200 for the doubled food, and no life lost.
		Assert.Equal(800f, Game.GetPuntuation());
		Assert.Equal(5, Lives);
		// 300 frames are the bonus's five seconds.
		GameHost.Frames(300);
		Feed(down, unwanted());
		Assert.Equal(4, Lives);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheMinigamesCursorFollowsTheMouseByItsMinigamesOffset()
	{
		foreach (string minigame in new[] { "Vaccumore", "Shyphonith" })
		{
			Boot(GameHost.NewDataFolder(), false, UnlockedMinigames.Vaccumore, UnlockedMinigames.Shyphonith);
			VD_BrushManager brushes = VD_BrushManager.Instance;
			// Different offsets, so one minigame's cursor cannot pass with the other's.
			brushes.mouseDisplacementVaccumoreCursor = new Vector3(10f, -20f, 0f);
			brushes.mouseDisplacementShyphonithCursor = new Vector3(-30f, 40f, 0f);
			OpenExtras();
			Play(minigame);
			// Two mouse places a frame apart, so the cursor must follow a move.
			Host.SetMousePosition(new Vector3(300f, 200f, 0f));
			Host.Frame();
			Host.SetMousePosition(new Vector3(900f, 500f, 0f));
			Host.Frame();
			GameObject cursor = minigame == "Vaccumore" ? ((VD_MinigameVaccumoreLogic)Game).mMinigameCursor : ((VD_MiniGameShyphonithLogic)Game).mMinigameCursor;
			Vector3 offset = minigame == "Vaccumore" ? brushes.mouseDisplacementVaccumoreCursor : brushes.mouseDisplacementShyphonithCursor;
			Assert.Equal(VD_InputManager.Instance.GetWorldMousePosition() + offset, cursor.transform.position);
			Assert.Empty(Host.LoggedErrors);
		}
	}
}
