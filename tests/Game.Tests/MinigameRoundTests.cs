using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static MinigameTests;

// Custodiss's rounds and Crawlaggar's run through their controllers, the screens manager's steps, the Klimeth intro
public class MinigameRoundTests
{
	// Custodiss: once a target (with no friend near) or a friend walks on an arm's side, strikes with that arm
	static void Strike(bool friend)
	{
		// 3600 frames is a minute of game; with nothing to strike by then the test fails.
		for (int i = 0; i < 3600; i++)
		{
			VD_LogicObjectCustodiss[] walking = UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicObjectCustodiss)).Cast<VD_LogicObjectCustodiss>()
				.Where(o => o.GetCurrentState() == VD_Logic.LogicState.Walk).ToArray();
			foreach (float side in new[] { -140f, 140f })
			{
				// For a target: a walking target within 25 of x = -140 or 140, and no walking
				// friend within 90 of that side. A friend needs only the first part.
				if (walking.Any(o => o.friend == friend && Mathf.Abs(o.transform.position.x - side) < 25f) && (friend || !walking.Any(o => o.friend && Mathf.Abs(o.transform.position.x - side) < 90f)))
				{
					// A strikes on the left side (-140), D on the right (140).
					Press(side < 0f ? KeyCode.A : KeyCode.D);
					// 40 frames for the strike to play out before the next look.
					GameHost.Frames(40);
					return;
				}
			}
			Host.Frame();
		}
		Assert.Fail("nothing to strike");
	}

	[Fact]
	public void CustodissFromTheExtrasStrikesPlaysItsRoundsWithTheirResultsAndEndsOnAFriend()
	{
		Boot(GameHost.NewDataFolder(), false, UnlockedMinigames.Custodiss);
		OpenExtras();
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Play("Custodiss");
		VD_MiniGameCustodissLogic game = (VD_MiniGameCustodissLogic)Game;
		GameHost.Frames(2);
		Assert.True(Shown("RoundCounter") && Shown("RoundsCounter"));
		Assert.Equal("Round: 1", ((VD_HudText)Hud("RoundsCounter")).GetTextMesh().text);

		// the head strikes in the middle once its eye is back at the centre
		VD_Logic head = GameObject.Find("CustodissMinigame").GetComponent<VD_Logic>();
		Press(KeyCode.S);
		Until(() => head.GetCurrentState() == VD_Logic.LogicState.AttackStart);
		Until(() => head.GetCurrentState() == VD_Logic.LogicState.Alert);

		// the arms strike the targets on their sides; the three targets killed end the round, its results come
		int tries = 1;
		for (; game.GetKillsInRound() < 3; tries++)
		{
			Strike(false);
		}
		Until(() => Shown("ButtonNextRound"));
		// With tries at 4: 300 + 500 + 20 × the round timer + (int)(300 × 0.75) = 1025 + 20 ×
		// timer; the accuracy shows "75%".
		int points = 3 * 100 + 500 + 20 * (int)game.GetRoundTimer() + (int)(300f * (3f / tries));
		Assert.Equal(points, game.GetPointsInRound());
		Assert.Equal("3", ((VD_HudText)Hud("KillsCounter")).GetTextMesh().text);
		Assert.Equal((int)(3f / tries * 100) + "%", ((VD_HudText)Hud("AccuracyCounter")).GetTextMesh().text);
		Assert.Equal(points.ToString(), ((VD_HudText)Hud("TotalCounter")).GetTextMesh().text);

		// the next round's button: the points are won, the results go, one more target and a friend walk
		Tap("ButtonNextRound");
		GameHost.Frames(2);
		// The round's points move into the game's total only with the next round's button.
		Assert.Equal(points, (int)game.GetPuntuation());
		Assert.False(Shown("ButtonNextRound") || Shown("TotalCounter"));
		Assert.Equal("Round: 2", ((VD_HudText)Hud("RoundsCounter")).GetTextMesh().text);
		VD_LogicObjectCustodiss[] walking = UnityEngine.Object.FindObjectsOfType(typeof(VD_LogicObjectCustodiss)).Cast<VD_LogicObjectCustodiss>()
			.Where(o => o.GetCurrentState() == VD_Logic.LogicState.Walk).ToArray();
		// Round two has four targets and one friend walking.
		Assert.Equal(4, walking.Count(o => !o.friend));
		Assert.Equal(1, walking.Count(o => o.friend));

		// a friend struck ends the game, the best kept with its medal
		Strike(true);
		Until(() => State == GameState.MinigameFinish);
		Assert.Equal(points, VD_ProfileManager.Instance.GetMinigamePoints("Custodiss"));
		Assert.Equal(Medal(points), VD_ProfileManager.Instance.GetMinigameTrophy("Custodiss"));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void EscapeInCustodissPausesItAndResumeGoesBackToTheRound()
	{
		Boot(GameHost.NewDataFolder(), false, UnlockedMinigames.Custodiss);
		OpenExtras();
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Play("Custodiss");
		Press(KeyCode.Escape);
		Assert.Equal(GameState.PauseMinigameSettingsMenu, State);
		Tap("MinigameResumeButton");
		Assert.Equal(GameState.Minigame, State);
		Assert.Empty(Host.LoggedErrors);
	}

	static GameObject Player => GameObject.Find("CrawlaggarMinigame");
	/// <summary>
	/// Only rendered boxes and items count as on the run.
	/// </summary>
	static VD_Logic[] Obstacles => UnityEngine.Object.FindObjectsOfType(typeof(VD_Logic)).Cast<VD_Logic>()
		.Where(o => (o is VD_LogicBoxCrawlaggar || o is VD_LogicItemCrawlaggar) && o.GetComponent<Renderer>().enabled).ToArray();

	[Fact]
	public void CrawlaggarFromTheExtrasRunsScoresTheDistanceJumpsMeetsTheSequencesAndEnds()
	{
		string data = GameHost.NewDataFolder();
		Boot(data, false, UnlockedMinigames.Crawlaggar);
		OpenExtras();
		for (int i = 0; i < 3; i++)
		{
			Press(KeyCode.RightArrow);
		}
		Play("Crawlaggar");

		// the screens go by at the run's speed, which the score counts; a key jumps
		Transform screen = GameObject.Find("Screens0").transform;
		float x = screen.position.x, score = Game.GetPuntuation();
		GameHost.Frames(30);
		// In 30 frames the screen moves 100 to the left and the score gains 90, 3 a frame.
		Assert.Equal(x - 100f, screen.position.x, 2);
		Assert.Equal(score + 90f, Game.GetPuntuation());
		Press(KeyCode.Space);
		// Right after the key the player is above y -56.
		Assert.True(Player.transform.position.y > -56f);
		Until(() => !Player.GetComponent<VD_Physics>().IsOnAir());

		// boxes, spikes and coins come in a sequence on a grid of 100 from the right
		Until(() => Obstacles.Length > 0);
		// All obstacles share one remainder mod 100: they sit on one 100-wide grid.
		Assert.All(Obstacles, o => Assert.Equal(Obstacles[0].transform.position.x % 100f, o.transform.position.x % 100f, 2));
		Assert.All(Obstacles, o => Assert.True(o.transform.position.x > 250f));

		// running into the boxes and spikes the lives go, then the run ends; its best is kept
		Until(() => State == GameState.MinigameFinish);
		Assert.Equal(0, Lives);
		Assert.Equal((int)Game.GetPuntuation(), VD_ProfileManager.Instance.GetMinigamePoints("Crawlaggar"));
		Assert.Equal(Medal(Game.GetPuntuation()), VD_ProfileManager.Instance.GetMinigameTrophy("Crawlaggar"));
		Assert.Empty(Host.LoggedErrors);
	}

	// The screens manager's private state
	static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

	[Fact]
	public void TheScreensManagerStepsItsDifficultyUpAtEachSequenceAfterItsTimeAndSendsCoinsEveryFewSequences()
	{
		Boot(GameHost.NewDataFolder(), false, UnlockedMinigames.Crawlaggar);
		VD_GameWorldManager.Instance.LoadLevel("Crawlaggar", false, GameState.Minigame);
		GameHost.Frames(60);
		VD_MiniGameCrawLaggarScreensManager screens = (VD_MiniGameCrawLaggarScreensManager)UnityEngine.Object.FindObjectOfType(typeof(VD_MiniGameCrawLaggarScreensManager));
		// during the intro the test runs the screens itself: a step of difficulty after 0.1 seconds, coins every second sequence
		screens.InitializeValues(2000f, 0.1f, 2);
		screens.SetSpawnObstacles(true);
		// The ladder stops at PROFESSIONAL, so the fourth step stays there.
		string[] difficulties = { "NORMAL", "HARDCORE", "PROFESSIONAL", "PROFESSIONAL" };
		for (int i = 0; i < difficulties.Length; i++)
		{
			int round = (int)Field(screens, "mRound");
			VD_Logic[] before = Obstacles;
			// The test drives UpdateScreenManager by hand each frame until mRound changes.
			while ((int)Field(screens, "mRound") == round)
			{
				screens.UpdateScreenManager();
				Host.Frame();
			}
			Assert.Equal(difficulties[i], Field(screens, "mCurrentDifficulty").ToString());
			// Coins come with the first and third new sequences: every second one, counting from
			// the first.
			Assert.Equal(i % 2 == 0, Obstacles.Except(before).Any(o => o is VD_LogicItemCrawlaggar && ((VD_LogicItemCrawlaggar)o).coin));
		}
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheKlimethIntroSlidesInAfterItsDelayAlertsKlimethAndSlidesBack()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		VD_LogicPlayerKlimeth klimeth = new GameObject("Klimeth").AddComponent<VD_LogicPlayerKlimeth>();
		GameObject go = new GameObject("KlimethIntro", typeof(MeshFilter), typeof(MeshRenderer));
		// A material and one "Idle" animation give the intro's sprite what it needs to run.
		go.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
		go.AddComponent<VD_GraphicsSprite>().animations = new[] { new VD_GraphicsComponent.SpriteAnimation { name = "Idle" } };
		VD_LogicIntroKlimeth intro = go.AddComponent<VD_LogicIntroKlimeth>();
		klimeth.Initialize();
		intro.Initialize();
		intro.FadeIn();
		// After 170 frames the delay is not over yet: the intro has not moved.
		GameHost.Frames(170);
		Assert.Equal(0f, go.transform.position.x);
		Until(() => klimeth.GetCurrentState() == VD_Logic.LogicState.Alert);
		Assert.Equal(intro.displacement, go.transform.position.x);
		Until(() => intro.GetCurrentState() == VD_Logic.LogicState.Disactivated);
		Assert.Equal(0f, go.transform.position.x);
		Assert.Empty(Host.LoggedErrors);
	}
}
