/*
 * Runs one Vaccumore minigame session. Initialize connects the HUD life icons, the three Vaccumore
 * players, the object manager and the penalty object once, and Reset then restores the per-round
 * values. Update runs only while initialised and not paused, and steps a small state machine from
 * a five-second intro to play and then to the end state. During play each frame ticks the object
 * manager, raises each player's sucking speed on its own timer and widens the menu on another.
 * SetLife moves the life count and stops play at zero, and Update turns that into the finish menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VD_MinigameVaccumoreLogic : VD_MiniGameController
{
    /// <summary>
    /// Spawner of food and bonus objects. Initialize prepares it, Reset gives it the spawn timings,
    /// and PlayGameState ticks it every frame.
    /// </summary>
    private VD_MinigameVaccumoreObjectManager	mVaccumoreMinigame;
    private VD_LogicFilliorVaccumore mFillior; 
    /// <summary>
    /// Current lives, from 0 to mMaxLifes. It also indexes mLifeObjects: after Reset, icon i is
    /// shown exactly when i &lt; mLife.
    /// </summary>
    private int	 									mLife;
    private List<VD_HudElement>						mLifeObjects;
    private VD_HudMenuCounterMinigame				mMenuCounter;
    private VD_LogicPlayerVaccumore					mVaccumoreA;
    private VD_LogicPlayerVaccumore					mVaccumoreB;
    private VD_LogicPlayerVaccumore					mVaccumoreC;

    private int										mDifferentMenuElements;
    public int										mMaxLifes = 5;
    public float 									TimerChangeMenuVaccumore;
    public float 									TimerChangeMenuAddPerRound;
    public float 									TimerAddAliment;
    public float 									TimerAddSuckPowerVaccumoreA; 
    public float 									TimerAddSuckPowerVaccumoreB;
    public float 									TimerAddSuckPowerVaccumoreC;
    public float 									VelocitySuckingModifier;
    /// <summary>
    /// Seconds since that player's last speed increase, compared against the matching
    /// TimerAddSuckPower field.
    /// </summary>
    private float 									mCurrentTimeSuckPowerVaccumoreA;
    private float 									mCurrentTimeSuckPowerVaccumoreB;
    private float 									mCurrentTimeSuckPowerVaccumoreC;
    /// <summary>
    /// Seconds spent in INTRO. Update switches to PLAY once this reaches 5.
    /// </summary>
    private float 									mTimerIntro;
    private float 									mTimerAddMoreAliments;
	public float 									TimerSpawnAlimentsInitial = 2.0f;

    private const int								mAlimentoMaxCount = 7;

    public GameObject								mMinigameCursor;
    private VD_HudRoundsCounter 					mRoundsCounter;
    /// <summary>
    /// Menu counter scale, read once in Initialize and put back in Reset.
    /// </summary>
    private Vector3 mInitialScaleMenu;

    private float									mTimerChangeSpawnAliments;
    public float									TimerChangeSpawnAliments;
    public float 									SpawnAlimentsFactorChange;
    public float 									MinSpawnAlimentsValue;

    public float									TimerSpawnBonusMin;
    public float									TimerSpawnBonusVariation;

    public float 									TimerIronStomach;
    public int 										MultiplicadorOnFire;
    public int 										PenalizacionFillior;

    public Mesh 									UnholdMouse;
    public Mesh 									HoldMouse;

    public float									VelocitySuckingInitial;

    public override void Initialize()
    {
        base.Initialize();
        mMenuCounter = GameObject.Find("MenuCounter").GetComponent<VD_HudMenuCounterMinigame>();
        mInitialScaleMenu = mMenuCounter.transform.localScale;
        mHudLoading = GameObject.Find("HudLoading").GetComponent<VD_HudLoading>();
        // The manager's Initialize must run here, before Reset calls InitializeValues and before
        // PlayGameState calls UpdateManager.
        mVaccumoreMinigame = FindObjectOfType( typeof(VD_MinigameVaccumoreObjectManager)) as VD_MinigameVaccumoreObjectManager;
        mVaccumoreMinigame.Initialize();

        // Each life icon is registered with the HUD and then fetched back, so this list holds them
        // in the order MinigameLife1 to MinigameLife5. Reset and SetLife index it by the life
        // count.
        mLifeObjects = new List<VD_HudElement>();
        mHudManager.AddHudElement("MinigameLifeBase");
        mHudManager.AddHudElement("MinigameLife1");
        VD_HudElement lifeObject = mHudManager.GetHudElement("MinigameLife1");
        mLifeObjects.Add(lifeObject);
        mHudManager.AddHudElement("MinigameLife2");
        lifeObject = mHudManager.GetHudElement("MinigameLife2");
        mLifeObjects.Add(lifeObject);
        mHudManager.AddHudElement("MinigameLife3");
        lifeObject = mHudManager.GetHudElement("MinigameLife3");
        mLifeObjects.Add(lifeObject);
        mHudManager.AddHudElement("MinigameLife4");
        lifeObject = mHudManager.GetHudElement("MinigameLife4");
        mLifeObjects.Add(lifeObject);
        mHudManager.AddHudElement("MinigameLife5");
        lifeObject = mHudManager.GetHudElement("MinigameLife5");
        mLifeObjects.Add(lifeObject);

        mVaccumoreA = GameObject.Find("VaccumoreMinigameUp").GetComponent<VD_LogicPlayerVaccumore>();
        mVaccumoreB = GameObject.Find("VaccumoreMinigameCenter").GetComponent<VD_LogicPlayerVaccumore>();
        mVaccumoreC = GameObject.Find("VaccumoreMinigameDown").GetComponent<VD_LogicPlayerVaccumore>();
        mVaccumoreA.InitializeVaccumore(TimerIronStomach, MultiplicadorOnFire);
        mVaccumoreB.InitializeVaccumore(TimerIronStomach, MultiplicadorOnFire);
        mVaccumoreC.InitializeVaccumore(TimerIronStomach, MultiplicadorOnFire);
        // The public prefab reference is replaced by the spawned cursor, so Reset and Unpause pass
        // this instance to ChangeMouseCursor.
        mMinigameCursor = (GameObject)Instantiate(mMinigameCursor, new Vector3(0f, 0f, -10f), Quaternion.Euler(0, 180, 0));
        
        mRoundsCounter = GameObject.Find("RoundsCounter").GetComponent<VD_HudRoundsCounter>();

        mFillior = FindObjectOfType( typeof(VD_LogicFilliorVaccumore)) as VD_LogicFilliorVaccumore;
        mFillior.SetPenalizacion (PenalizacionFillior);
    }

	public override void Reset()
	{
		base.Reset();
		// Hides all five icons and then shows the first mMaxLifes of them, so mMaxLifes must stay
		// within the five entries built in Initialize.
		mLife = mMaxLifes;
		for (int i = 0; i < mLifeObjects.Count; i++)
		{
			mLifeObjects[i].GetComponent<Renderer>().enabled = false;
		}
		for (int i = 0; i < mLife; i++)
		{
			mLifeObjects[i].GetComponent<Renderer>().enabled = true;
		}

        // Zeroing the speed timers and applying VelocitySuckingInitial puts all three players back
        // to their starting suction.
        mCurrentTimeSuckPowerVaccumoreA = 0f;
        mCurrentTimeSuckPowerVaccumoreB = 0f;
        mCurrentTimeSuckPowerVaccumoreC = 0f;

        mVaccumoreA.SetVelocityModifier(VelocitySuckingInitial);
        mVaccumoreB.SetVelocityModifier(VelocitySuckingInitial);
        mVaccumoreC.SetVelocityModifier(VelocitySuckingInitial);

        // Hands the manager its food spawn interval and its bonus delay range. This call also
        // draws the first bonus delay.
        mVaccumoreMinigame.InitializeValues(TimerSpawnAlimentsInitial, TimerSpawnBonusMin, TimerSpawnBonusVariation);

        mTimerIntro = 0f;
        mTimerAddMoreAliments = 0f;

        mMinigameName = "Vaccumore";

        // The rounds and menu counters stay hidden through the intro. Update adds them back when
        // INTRO ends.
        mHudManager.RemoveHudElement("RoundsCounter");
        mHudManager.RemoveHudElement ("MenuCounter");

        mHudLoading.Hide();
        mBrushManager.ChangeMouseCursor(mMinigameCursor, true, UnholdMouse, HoldMouse);

        mMenuCounter.transform.localScale = mInitialScaleMenu; // To be sure the scale is reset!
        
        StopCoroutine("MenuCounterAnimation");
        mTimerChangeSpawnAliments = 0f;

        // Update does nothing until this flag is set, so Reset must run after Initialize before
        // the minigame ticks.
        mInit = true;
    }

    public override void ProcessKeyboardInput()
    {
        // The minigame cursor is swapped for the default one before the ESC action. Unpause puts
        // it back.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            mBrushManager.ResetMouseCursor();
            menuManager.OnESCAction();
        }
    }

    public override void ProcessMouseInput()
    {
    }

	private void Update()
	{
        // Nothing runs while the menu manager reports a pause state, so the intro and play timers
        // stop counting during a pause.
        if ( mInit && !menuManager.IsPauseGameState(menuManager.GetGameState()) ){
            switch (mGameState)
            {
                case TGameStates.INTRO:
                    // Example: at 60 frames per second, about 300 frames call IntroGameState. The
                    // first frame that finds mTimerIntro at 5 or more runs the switch to PLAY
                    // once.
                    if (mTimerIntro < 5f)
                    {
                        IntroGameState();
                    }
                    else
                    {
                        mHudManager.AddHudElement("RoundsCounter");
                        mRoundsCounter.SetPreText("Round: ");
                        mHudManager.AddHudElement("MenuCounter");
                        mHudManager.AddHudElement("Puntuaciones");
                        StartCoroutine(DisappearLogo());
                        mVaccumoreA.UpdateVaccumoreMenuGraphics();
                        mVaccumoreB.UpdateVaccumoreMenuGraphics();
                        mVaccumoreC.UpdateVaccumoreMenuGraphics();
                        mGameState = TGameStates.PLAY;
                    }
                    break;

                case TGameStates.PLAY:
					// SetLife clears mPlaying when lives reach zero. The next frame then removes
					// the counters, starts the finish menu coroutine and moves to END, which keeps
					// this branch from running again.
					if (mPlaying)
						PlayGameState();
					else
                    {
                        mHudManager.RemoveHudElement("RoundsCounter");
                        mHudManager.RemoveHudElement("MenuCounter");
                        mBrushManager.ResetMouseCursor();
                        mBrushManager.ChangeMouseVisible(false); 
                        StartCoroutine(SpawnFinishMenu());
                        mGameState = TGameStates.END;
                    }
                    break;

                case TGameStates.END:
                    EndGameState ();
                    break;
            }
		}
	}

	public void Unpause()
    {
        mBrushManager.ChangeMouseCursor(mMinigameCursor, true, UnholdMouse, HoldMouse);
    }

	public void IntroGameState()
	{
		mTimerIntro += Time.deltaTime;
		AppearLogo();
	}

	public void PlayGameState()
	{
		// Every timer advances by the frame time first. Each one fires when it passes its
		// threshold and is then set back to zero, which drops any overshoot.
		mCurrentTimeSuckPowerVaccumoreA += Time.deltaTime;
		mCurrentTimeSuckPowerVaccumoreB += Time.deltaTime;
		mCurrentTimeSuckPowerVaccumoreC += Time.deltaTime;
		mTimerAddMoreAliments += Time.deltaTime;
        mTimerChangeSpawnAliments += Time.deltaTime;

        mVaccumoreMinigame.UpdateManager();

        //Adding one different aliment each x time
		if (mTimerAddMoreAliments > TimerAddAliment)
		{
			// The manager caps the number of kinds. Once all kinds are in use, this only refills
			// the players' menus without resetting them.
			mVaccumoreMinigame.IncreaseDifferentMenuElements();
			mVaccumoreMinigame.GenerateRandomMenuForVaccumore(false);
			mTimerAddMoreAliments = 0f;
		}

        //Adding Suck power

		if (mCurrentTimeSuckPowerVaccumoreA > TimerAddSuckPowerVaccumoreA)
		{
			mVaccumoreA.AddSuckingVelocityModifier(VelocitySuckingModifier);
			mCurrentTimeSuckPowerVaccumoreA = 0f;
		}
		if (mCurrentTimeSuckPowerVaccumoreB > TimerAddSuckPowerVaccumoreB)
		{
			mVaccumoreB.AddSuckingVelocityModifier( VelocitySuckingModifier);
			mCurrentTimeSuckPowerVaccumoreB = 0f;
		}
		if (mCurrentTimeSuckPowerVaccumoreC > TimerAddSuckPowerVaccumoreC)
		{
			mVaccumoreC.AddSuckingVelocityModifier( VelocitySuckingModifier);
			mCurrentTimeSuckPowerVaccumoreC = 0f;
		}

		mMenuCounter.UpdateText();
        mRoundsCounter.UpdateText();
	}

	public void EndGameState()
	{
	}

    public void SetLife(bool aSuma)
    {
		// Life changes are ignored once play has ended, so hits arriving after game over do
		// nothing.
		if (mPlaying)
		{

			if (aSuma)
			{
				// A gained life shows the icon at the old count and then raises the count. With 3
				// lives, index 3 (MinigameLife4) appears and mLife becomes 4. At mMaxLifes nothing
				// changes.
				if (mLife < mMaxLifes)
				{
					mLifeObjects[mLife].GetComponent<Renderer>().enabled = true;
					mLife += 1;
				}
			}
			else
			{
				// A lost life lowers the count first and then hides the icon at the new count.
				// From 5 lives, index 4 (MinigameLife5) is hidden.
				mLife -= 1;
				mLifeObjects[mLife].GetComponent<Renderer>().enabled = false;
				if (mLife <= 0) // Si llega a 0, game over
				{
					// At zero, all three players get KillIt and falling food stops wrapping back
					// to the top. Clearing mPlaying lets Update move to END on the next frame.
					GameObject.Find("VaccumoreMinigameCenter").SendMessage("KillIt", Dying.Normal, SendMessageOptions.DontRequireReceiver);
					GameObject.Find("VaccumoreMinigameDown").SendMessage("KillIt", Dying.Normal, SendMessageOptions.DontRequireReceiver);
					GameObject.Find("VaccumoreMinigameUp").SendMessage("KillIt", Dying.Normal, SendMessageOptions.DontRequireReceiver);
					mVaccumoreMinigame.NotRespawnTop();
					mHudManager.RemoveHudElement("MenuCounter");
					mPlaying = false;  
				}
				else
				{
                    mGameWorldManager.PlayFx("Crawlaggar_crashes", this.gameObject);
				}
			}
		}
    }

	private int GetRandomNumber(int range)
	{
		// Random.value can return 1.0, so the product can equal range, and that case is folded
		// into range - 1. Example with range 7: a value of 0.5 gives 3, and 1.0 gives 7, which
		// becomes 6.
		int n = (int)(UnityEngine.Random.value * range);
		if (n == range)
			n = range - 1;
		return n;
	}

    public override void EndLevel()
    {
        // Removes every HUD element the minigame added, including the life base and icons
        // registered in Initialize, and gives the mouse back its default cursor.
        base.EndLevel();
        mHudManager.RemoveHudElement("MenuCounter");
        mHudManager.RemoveHudElement("MinigameLife1");
        mHudManager.RemoveHudElement("MinigameLife2");
        mHudManager.RemoveHudElement("MinigameLife3");
        mHudManager.RemoveHudElement("MinigameLife4");
        mHudManager.RemoveHudElement("MinigameLife5");
        mHudManager.RemoveHudElement("MinigameLifeBase");
        mHudManager.RemoveHudElement("RoundsCounter");


        StopCoroutine("MenuCounterAnimation");
        mBrushManager.ResetMouseCursor();
    }
}
