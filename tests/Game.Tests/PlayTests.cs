using UnityEngine;
using Xunit;

public class PlayTests
{
	static VD_LogicBorn StartPlayLevel()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// Green is unlocked so the bounce section further on can select it.
		VD_GameWorldManager.Instance.SetGameEventHappened(GameEvent.GetGreenColor);
		VD_GameWorldManager.Instance.LoadLevel("PlayLevel", false, GameState.Playing);
		// Sixty frames let the Born fall onto the floor.
		GameHost.Frames(60);
		return VD_GameWorldManager.Instance.GetBorn();
	}

	static void Key(KeyCode key, int frames)
	{
		Host.SetKey(key, true);
		GameHost.Frames(frames);
		Host.SetKey(key, false);
		// One more frame so the released key is seen.
		Host.Frame();
	}

	// A finger held on a HUD element, at a place along it (0 left .. 1 right)
	static void Hold(VD_HudElement element, float along, int frames)
	{
		VD_Quad quad = element.quad;
		Vector2 screen = new Vector2(VD_HudManager.Instance.HudToScreenClickX(quad.center.x + quad.width * (along - 0.5f)), VD_HudManager.Instance.HudToScreenClickY(quad.center.y));
		for (int i = 0; i < frames; i++)
		{
			// Finger 1 keeps this apart from the painting touches on finger 0. Stationary holds
			// the press.
			Host.SetTouches(new Touch { fingerId = 1, position = screen, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
			Host.Frame();
		}
		Host.SetTouches(new Touch { fingerId = 1, position = screen, phase = TouchPhase.Ended });
		Host.Frame();
	}

	[Fact]
	public void TheBornWalksJumpsDiesInTheGapAndComesBackAtTheCheckpoint()
	{
		VD_LogicBorn born = StartPlayLevel();
		VD_PhysicsMovable physics = born.GetBornPhysics();
		VD_LogicTrigger gapTrigger = (VD_LogicTrigger)Object.FindObjectOfType(typeof(VD_LogicTrigger));
		// it fell onto the floor (top at -120) and stands there
		Assert.False(physics.IsOnAir());
		// The floor top is -120 and the Born is 40 high, so its centre stands at -100.
		Assert.Equal(-100f, born.transform.position.y, 0);

		// the keyboard walks it right, and the slider too
		Key(KeyCode.D, 30);
		Assert.InRange(born.transform.position.x, 50f, 70f);
		Hold(VD_HudSlider.Instance, 0.9f, 30);
		Assert.InRange(born.transform.position.x, 110f, 130f);
		// a jump lifts it and it lands again
		Hold(VD_HudJump.Instance, 0.5f, 10);
		// Above -60 means it rose more than 40.
		Assert.True(born.transform.position.y > -60f);
		GameHost.Frames(60);
		Assert.False(physics.IsOnAir());
		Assert.Equal(-100f, born.transform.position.y, 0);

		// on into the second screen (a checkpoint where it stands) and into the gap: it dies, the level resets
		Host.SetKey(KeyCode.RightArrow, true);
		GameHost.Frames(80);
		Vector3 checkpoint = born.transform.position;
		// The 200-frame cap makes a missed death fail the test instead of hanging it.
		for (int i = 0; i < 200 && born.GetCurrentState() != VD_Logic.LogicState.Die; i++)
		{
			Host.Frame();
		}
		Host.SetKey(KeyCode.RightArrow, false);
		Assert.Equal(VD_Logic.LogicState.Die, born.GetCurrentState());
		// Below -160 the Born is down inside the gap.
		Assert.True(born.transform.position.y < -160f);
		GameHost.Frames(160);
		// It comes back no further right than the checkpoint.
		Assert.InRange(born.transform.position.x, 240f, checkpoint.x);
		Assert.False(physics.IsOnAir());
		Assert.Equal(VD_Logic.LogicState.Disactivated, gapTrigger.GetCurrentState());
		// The camera is back on the second screen at x 480, with its z unchanged.
		Assert.Equal(new Vector3(480f, 0f, VD_GameCamera.Instance.transform.position.z), VD_GameCamera.Instance.transform.position);

		// green paint on the floor ahead makes it bounce when it gets there
		VD_BrushManager.Instance.SetSelectedBrushColor(TerrainColor.Green);
		// This point is just under the floor top (-120), so the dab lands on floor pixels.
		Vector3 screen = VD_GameCamera.Instance.GetComponent<Camera>().WorldToScreenPoint(new Vector3(370f, -126f, 0f));
		Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(screen.x, screen.y), phase = TouchPhase.Began });
		Host.Frame();
		Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(screen.x, screen.y), phase = TouchPhase.Ended });
		Host.SetKey(KeyCode.D, true);
		for (int i = 0; i < 120 && !physics.HasCollidedWithGreenFloor(); i++)
		{
			Host.Frame();
		}
		Host.SetKey(KeyCode.D, false);
		GameHost.Frames(10);
		// The green floor threw it back up above -60.
		Assert.True(born.transform.position.y > -60f);

		// paused, the Born stays where it is; resumed, it goes on
		VD_GameWorldManager.Instance.Pause();
		Vector3 paused = born.transform.position;
		Key(KeyCode.A, 20);
		// While paused, not even a fraction of movement may happen.
		Assert.Equal(paused, born.transform.position);
		VD_GameWorldManager.Instance.Unpause();
		Key(KeyCode.A, 20);
		Assert.True(born.transform.position.x < paused.x - 20f);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void BodiesStandOnTheFloorStopAtWallsAndTriggersSeeThemComeAndGo()
	{
		VD_LogicBorn born = StartPlayLevel();
		VD_PhysicsMovable physics = born.GetBornPhysics();
		// its bottom rests on the top of the floor's pixels
		Assert.True(physics.collisionInfo.Floor.collisionWithTerrain.hasCollided);
		// Its bottom, y - height / 2, matches the floor top at precision 0.
		Assert.Equal(-120f, born.transform.position.y - physics.GetHeight() * 0.5f, 0);
		Assert.Equal(Vector3.zero, physics.GetLastMovement());

		// walking left it stops with its left side against the wall (up to x -220)
		Host.SetKey(KeyCode.A, true);
		GameHost.Frames(150);
		// Its left side, x - width / 2, stops at the wall's edge.
		Assert.Equal(-220f, born.transform.position.x - physics.GetWidth() * 0.5f, 0);
		Assert.True(physics.collisionInfo.Left.collisionWithTerrain.hasCollided);
		Assert.False(physics.collisionInfo.Right.HasCollided());
		Host.SetKey(KeyCode.A, false);

		// a body put inside the gap's trigger is inside it, and out again once it is taken away
		VD_PhysicsTrigger trigger = GameObject.Find("GapTrigger").GetComponent<VD_PhysicsTrigger>();
		// The body is moved with no collision checks. The next two frames let the trigger notice
		// it.
		physics.SetPositionWithoutDetectingCollisions(new Vector3(520f, -130f, -6.5f));
		GameHost.Frames(2);
		Assert.Contains(physics, trigger.insideTriggerObjects);
		Assert.Equal(VD_Logic.LogicState.Activated, trigger.GetComponent<VD_LogicTrigger>().GetCurrentState());
		physics.SetPositionWithoutDetectingCollisions(new Vector3(0f, -100f, -6.5f));
		GameHost.Frames(2);
		Assert.Empty(trigger.insideTriggerObjects);
		Assert.Equal(VD_Logic.LogicState.Disactivated, trigger.GetComponent<VD_LogicTrigger>().GetCurrentState());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ACheckpointIsSavedOnlyWhereTheBornStandsOnATerrain()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		VD_GameWorldManager.Instance.LoadLevel("PaintLevel", false, GameState.Playing);
		GameHost.Frames(60);
		VD_LogicBorn born = VD_GameWorldManager.Instance.GetBorn();
		// walking right off the floor's end (x 240, the screen's edge) it dies, and comes back on the floor
		Host.SetKey(KeyCode.D, true);
		// The 300-frame cap ends the loop if it never dies.
		for (int i = 0; i < 300 && born.GetCurrentState() != VD_Logic.LogicState.Die; i++)
		{
			Host.Frame();
		}
		Host.SetKey(KeyCode.D, false);
		Assert.Equal(VD_Logic.LogicState.Die, born.GetCurrentState());
		GameHost.Frames(200);
		// It comes back on the floor, not past its end.
		Assert.True(born.transform.position.x <= 240f);
		// with no input it stays alive there
		for (int i = 0; i < 400; i++)
		{
			Host.Frame();
			Assert.NotEqual(VD_Logic.LogicState.Die, born.GetCurrentState());
		}
		Assert.Empty(Host.LoggedErrors);
	}
}
