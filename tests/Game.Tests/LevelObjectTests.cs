using UnityEngine;
using Xunit;

public class LevelObjectTests
{
	static VD_LogicBorn StartLevel(string level, params GameEvent[] events)
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// The events are set before the level loads, so the level starts with them already
		// happened.
		foreach (GameEvent e in events)
		{
			VD_GameWorldManager.Instance.SetGameEventHappened(e);
		}
		VD_GameWorldManager.Instance.LoadLevel(level, false, GameState.Playing);
		GameHost.Frames(40);
		return VD_GameWorldManager.Instance.GetBorn();
	}

	static T Find<T>(string name)
	{
		// GameObject.Find returns null for a missing name, so a missing object fails here with a
		// NullReferenceException.
		return GameObject.Find(name).GetComponent<T>();
	}

	// Holds a key until the condition holds (at most some frames)
	static void WalkUntil(KeyCode key, System.Func<bool> done, int frames = 400)
	{
		Host.SetKey(key, true);
		// The condition is checked before each frame, so the key is let go on the first frame it
		// holds, or after the limit.
		for (int i = 0; i < frames && !done(); i++)
		{
			Host.Frame();
		}
		Host.SetKey(key, false);
		Host.Frame();
	}

	static void Drag(float fromX, float toX, float y)
	{
		Camera camera = VD_GameCamera.Instance.GetComponent<Camera>();
		// Eleven points, both ends included: -100 to 0 moves in steps of 10. Only the first touch
		// is Began.
		for (int i = 0; i <= 10; i++)
		{
			Vector3 screen = camera.WorldToScreenPoint(new Vector3(fromX + (toX - fromX) * i / 10f, y, 0f));
			Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(screen.x, screen.y), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
			Host.Frame();
		}
		// The Ended touch is placed at zero, not at the last point of the drag.
		Host.SetTouches(new Touch { fingerId = 0, position = Vector2.zero, phase = TouchPhase.Ended });
		Host.Frame();
	}

	[Fact]
	public void TheBornGetsTheFlowersColourAndGoesToItsTutorial()
	{
		VD_LogicBorn born = StartLevel("FlowerLevel");
		VD_Flower flower = Find<VD_Flower>("Flower");
		Assert.False(VD_GameWorldManager.Instance.EventHappened(GameEvent.GetRedColor));
		WalkUntil(KeyCode.D, () => flower.GetCurrentState() != VD_Logic.LogicState.Idle);
		GameHost.Frames(2);
		// the colour is the Born's: unlocked in the profile (and saved), chosen in the palette, on its aura
		Assert.True(VD_GameWorldManager.Instance.EventHappened(GameEvent.GetRedColor));
		Assert.Equal(TerrainColor.Red, VD_BrushManager.Instance.GetSelectedBrushTerrainColor());
		Assert.Equal(TerrainColor.Red, born.GetAura().GetColor());
		// Control is taken away while the colour is given.
		Assert.False(VD_InputManager.Instance.CanControl());
		// after a while a white flash and the flower's tutorial level
		GameHost.Frames(400);
		Assert.Equal("PaintLevel", Application.loadedLevelName);
		Assert.True(VD_InputManager.Instance.CanControl());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheBornPushesACrateOffTheLedgeIntoTheZoneBelowThatBreaksIt()
	{
		StartLevel("CrateLevel");
		VD_LogicBox crate = Find<VD_LogicBox>("Crate");
		VD_PhysicsMovable physics = crate.GetComponentInChildren<VD_PhysicsMovable>();
		Vector3 start = physics.transform.position;
		// pushed right off the ledge it falls to the floor below, into the zone
		WalkUntil(KeyCode.D, () => crate.GetCurrentState() == VD_Logic.LogicState.Crash);
		Assert.Equal(VD_Logic.LogicState.Crash, crate.GetCurrentState());
		// Past x 80 and below y -60 means it went over the ledge and fell.
		Assert.True(physics.transform.position.x > 80f && physics.transform.position.y < -60f);
		// broken, it is back where it was
		GameHost.Frames(30);
		Assert.Equal(VD_Logic.LogicState.Idle, crate.GetCurrentState());
		// It is back at exactly the position it started from.
		Assert.Equal(start, physics.transform.position);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ASpriteTesterGoesToItsNextAnimationEachTimeAskedAndABurningCrateTakesTheBurningColour()
	{
		StartLevel("CrateLevel");
		VD_LogicSpriteTesting testing = Find<VD_LogicSpriteTesting>("SpriteTesting");
		// Three calls step through B and C, then wrap around to A.
		foreach (string next in new[] { "B", "C", "A" })
		{
			testing.SetNextAnimation();
			GameHost.Frames(2);
			Assert.Equal(next, testing.GetComponent<VD_GraphicsSprite>().GetCurrentAnimation());
		}
		VD_LogicBox crate = Find<VD_LogicBox>("Crate");
		crate.Burning(0.5f);
		// A burning crate shows GetBurningColor of the same amount.
		Assert.Equal(VD_GameWorldManager.Instance.GetBurningColor(0.5f), crate.GetComponentInChildren<VD_GraphicsSprite>().GetComponent<Renderer>().material.color);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void AFallingCrateCrushesWhatIsUnderIt()
	{
		// No input is given: the crate falls during the 40 start frames.
		VD_LogicBorn born = StartLevel("CrushLevel");
		// it died where it stood, on the floor, under the crate
		Assert.Equal(VD_Logic.LogicState.Die, born.GetCurrentState());
		// Precision 0, so the y is compared rounded to a whole number.
		Assert.Equal(-100f, born.transform.position.y, 0);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void WeightOnEveryPlateMovesThePistonWhichCrushesAndStopsAtTheFloor()
	{
		VD_LogicBorn born = StartLevel("PistonLevel");
		VD_PistonTrap piston = Find<VD_PistonTrap>("Piston");
		// the crate on the first plate alone does not move it
		Assert.Equal(VD_Logic.LogicState.Activated, Find<VD_LogicTrigger>("PlateA").GetCurrentState());
		// Still at its starting height of -20.
		Assert.Equal(-20f, piston.transform.position.y, 0);
		// the Born on the second: down it comes, onto the Born, to the floor
		WalkUntil(KeyCode.D, () => born.transform.position.x >= 120f);
		Assert.Equal(VD_Logic.LogicState.Activated, Find<VD_LogicTrigger>("PlateB").GetCurrentState());
		// The piston is given up to 300 frames to come back to Idle.
		for (int i = 0; i < 300 && piston.GetCurrentState() != VD_Logic.LogicState.Idle; i++)
		{
			Host.Frame();
		}
		Assert.Equal(VD_Logic.LogicState.Die, born.GetCurrentState());
		Assert.Equal(VD_Logic.LogicState.Idle, piston.GetCurrentState());
		// Its y less 16 lies within 2 of -120.
		Assert.InRange(piston.transform.position.y - 16f, -122f, -118f);
		// a side piston looks for its limit beside its middle, inside the terrain's rows even above its top
		Assert.True(Find<VD_PistonTrap>("SidePiston").transform.position.x < 198f);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void YellowPaintConnectsTheReceiverToTheGeneratorAndErasingCutsIt()
	{
		// Yellow and the eraser are unlocked before the level loads, so both can be selected.
		StartLevel("ElectricLevel", GameEvent.GetYellowColor, GameEvent.GetEraserColor);
		VD_EnergyReciever reciever = Find<VD_EnergyReciever>("Reciever");
		VD_BrushManager.Instance.SetSelectedBrushColor(TerrainColor.Yellow);
		Drag(-100f, 0f, -124f);
		Assert.False(reciever.IsConnected());
		// The first half of the stroke alone leaves the circuit open. The second half, 0 to 100,
		// completes it.
		Drag(0f, 100f, -124f);
		Assert.True(reciever.IsConnected(0));
		// a second yellow path below: the eraser above the floor cuts the upper one, the electricity goes along the other
		Drag(-100f, 100f, -156f);
		VD_BrushManager.Instance.SetSelectedBrushColor(TerrainColor.Black);
		// A drag from 0 to 0 paints eleven times at one point.
		Drag(0f, 0f, -96f);
		Assert.True(reciever.IsConnected(0));
		// The electricity mesh now reaches below -130, that is along the lower path at -156.
		Assert.True(Find<MeshFilter>("PaintElectricity(Clone)").sharedMesh.bounds.min.y < -130f);
		// both cut
		Drag(0f, 0f, -150f);
		Assert.False(reciever.IsConnected());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void WalkingIntoTheWeatherZoneFadesTheWeatherAndMakesTheRocksFall()
	{
		StartLevel("WeatherLevel");
		GameObject fog = GameObject.Find("Fog");
		Renderer lightning = Find<Renderer>("Lightning");
		Assert.Equal(1f, fog.GetComponent<Renderer>().material.color.a);
		WalkUntil(KeyCode.D, () => VD_GameWorldManager.Instance.GetBorn().transform.position.x >= 140f);
		// every rock falls, and the camera rumbles
		Assert.True(Find<Animation>("Rock1").IsPlaying("Fall") && Find<Animation>("Rock2").IsPlaying("Fall"));
		// The camera moves off x 0 while it rumbles.
		Assert.NotEqual(0f, VD_GameCamera.Instance.transform.position.x);
		// the mist came while the Born went through it and goes now it has left
		AnimatedUV mist = Find<AnimatedUV>("Mist");
		float mistAlpha = mist.GetComponent<Renderer>().material.color.a;
		Assert.True(mist.ELIMINATEALPHA && mistAlpha > 0f);
		GameHost.Frames(90);
		Assert.True(mist.GetComponent<Renderer>().material.color.a < mistAlpha);
		Assert.Equal(0f, fog.GetComponent<Renderer>().material.color.a);
		Assert.False(fog.activeSelf);
		Assert.False(lightning.enabled);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ARandomMoveTurnsBackWhenItLeavesItsRangeInEitherDirection()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		VD_RandomMove move = new GameObject("Drifter").AddComponent<VD_RandomMove>();
		move.maxHeightDifference = 100;
		// Lateral difference 0: at x 0 it is still inside its x range.
		move.maxLateralDifference = 0;
		move.Spd = 10;
		Host.Frame();
		move.Activate();
		// 50 above its place is inside the x range but outside the y range: it heads back down
		move.transform.position = new Vector3(0f, 50f, 0f);
		Host.Frame();
		Assert.True(move.GetMoveDirection().y < 0f);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheEasterEggUnlocksItsPicturesAsNewAndItsAchievementOnce()
	{
		StartLevel("EasterEggLevel");
		VD_GameWorldManager world = VD_GameWorldManager.Instance;
		// Walks right until the fifth picture of page 8 is unlocked.
		WalkUntil(KeyCode.D, () => world.UnlockedArtGalleryHappened(UnlockedArtGallery.Page8Image5));
		GameHost.Frames(30);
		// The fourth picture is unlocked too, and the fifth is marked as not yet viewed.
		Assert.True(world.UnlockedArtGalleryHappened(UnlockedArtGallery.Page8Image4));
		Assert.True(world.UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents.Page8Image5));
		Assert.True(world.EventHappened(GameEvent.UnlockAchievement_EASTER_EGG));
		// Reported exactly once, not once per frame.
		Assert.Single(VD_SocialNetworkManager.Instance.reportedAchievements.FindAll(a => a == Achievements.EASTER_EGG));
		Assert.Empty(Host.LoggedErrors);
	}
}
