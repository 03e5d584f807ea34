using UnityEngine;
using System.Collections.Generic;

// Crawlaggar: the Crawlaggar runs while the screens go by (VD_MiniGameCrawLaggarScreensManager) bringing boxes, spikes
// and coins in sequences; a key makes it jump. The distance run and the coins score; each box or spikes run into costs
// a life, and the last one ends the run.
public class VD_MiniGameCrawlaggarLogic : VD_MiniGameController
{
	// the screens' speed, the seconds between the difficulty's steps, every how many sequences one of coins
	public float velocity = 200f;
	public float timerChangeDifficulty = 20f;
	public int coinSequenceFrequency = 4;
	public float jumpSpeed = 550f;
	public int mMaxLifes = 5;

	private VD_MiniGameCrawLaggarScreensManager mScreensManager;
	private VD_PhysicsMovable mPlayer;
	private List<VD_HudElement> mLifeObjects;
	private int mLife;
	private float mTimerIntro;

	// the screens manager gets its values before any reset
	public override void Initialize()
	{
		base.Initialize();
		mPlayer = GameObject.Find("CrawlaggarMinigame").GetComponent<VD_PhysicsMovable>();
		mScreensManager = (VD_MiniGameCrawLaggarScreensManager)FindObjectOfType(typeof(VD_MiniGameCrawLaggarScreensManager));
		mScreensManager.Initialize();
		mScreensManager.InitializeValues(velocity, timerChangeDifficulty, coinSequenceFrequency);
		mLifeObjects = new List<VD_HudElement>();
		mHudManager.AddHudElement("MinigameLifeBase");
		// HUD elements are named MinigameLife1 to MinigameLife<mMaxLifes>, so mLifeObjects[k] is
		// life k+1.
		for (int i = 1; i <= mMaxLifes; i++)
		{
			mHudManager.AddHudElement("MinigameLife" + i);
			mLifeObjects.Add(mHudManager.GetHudElement("MinigameLife" + i));
		}
	}

	public override void Reset()
	{
		base.Reset();
		mMinigameName = "Crawlaggar";
		mLife = mMaxLifes;
		foreach (VD_HudElement life in mLifeObjects)
		{
			life.GetComponent<Renderer>().enabled = true;
		}
		mTimerIntro = 0f;
		mScreensManager.SetSpawnObstacles(false);
		mInit = true;
	}

	// Space or up jumps from the floor; Escape pauses
	public override void ProcessKeyboardInput()
	{
		if (mGameState == TGameStates.PLAY && !mPlayer.IsOnAir() && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)))
		{
			mPlayer.SetVelocity(new Vector3(0f, jumpSpeed, 0f));
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			menuManager.OnESCAction();
		}
	}

	void Update()
	{
		// Nothing advances before Reset sets mInit or while paused, so the intro timer and
		// scrolling freeze.
		if (!mInit || menuManager.IsPauseGameState(menuManager.GetGameState()))
		{
			return;
		}
		switch (mGameState)
		{
		case TGameStates.INTRO:
			// The intro lasts 5 seconds of unpaused time before obstacles start.
			if (mTimerIntro < 5f)
			{
				mTimerIntro += Time.deltaTime;
				AppearLogo();
			}
			else
			{
				mHudManager.AddHudElement("Puntuaciones");
				StartCoroutine(DisappearLogo());
				mScreensManager.SetSpawnObstacles(true);
				mGameState = TGameStates.PLAY;
			}
			break;
		case TGameStates.PLAY:
			// LoseLife clears mPlaying. The next frame stops spawning and opens the end menu once,
			// as the state leaves PLAY.
			if (mPlaying)
			{
				mScreensManager.UpdateScreenManager();
			}
			else
			{
				mScreensManager.SetSpawnObstacles(false);
				StartCoroutine(SpawnFinishMenu());
				mGameState = TGameStates.END;
			}
			break;
		}
	}

	// A box or spikes run into: a life less; the last one ends the run
	public void LoseLife()
	{
		// Hits after the last life change nothing, so the index never goes below zero.
		if (mPlaying)
		{
			mLife--;
			// mLife is decremented first, so it indexes the icon of the life just lost. Starting
			// from 5, icon 4 is hidden.
			mLifeObjects[mLife].GetComponent<Renderer>().enabled = false;
			mPlaying = mLife > 0;
			mGameWorldManager.PlayFx(mPlaying ? "Crawlaggar_crashes" : "Crawlaggar_dies", gameObject);
		}
	}
}
