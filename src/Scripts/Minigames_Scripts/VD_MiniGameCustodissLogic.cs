/*
 * Runs the Custodiss minigame. Reset prepares the counters and closed steel doors, and Update
 * moves from INTRO to PLAY to END. The intro lasts 5 seconds, and the doors open after 3. In PLAY,
 * key presses drive the two arms and the head and count attempts, while SetKillTarget counts hits.
 * When a round's targets are cleared, FinishRound scores the round and AppearNewRoundTimer closes
 * the doors over a stats screen. That screen waits for Return or StartNewRound to set
 * mGenerateNewRound, which PlayGameState consumes to build the next round. SetKillFriend clears
 * mPlaying, and Update then moves to END.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VD_MiniGameCustodissLogic : VD_MiniGameController
{
	private	VD_LogicCustodissHeadCustodiss mPlayer;
	private VD_LogicCustodissArmCustodiss mCustodiesArm1;
	private VD_LogicCustodissArmCustodiss mCustodiesArm2;
	
	private VD_MiniGameCustodissObjectManager mObjectManager = null;
	
	/// <summary>
	/// Set by Reset, StartNewRound or the Return key, and consumed once by PlayGameState to build a
	/// round.
	/// </summary>
	private bool mGenerateNewRound = false;

	/// <summary>
	/// Targets left in the round; SetKillTarget counts it down and the round ends at zero.
	/// </summary>
	private int mTargetCount = 0;

	/// <summary>
	/// Guards the jump so it happens at most once per 0.5 s; ResetJump clears it.
	/// </summary>
	private bool mJump = false;
	
	/// <summary>
	/// Counts up from the start of each round and feeds the time HUD counter, while mTimerRound
	/// counts down from 31 and only feeds the time bonus.
	/// </summary>
	private float mTotalTimeRound = 0;
	private float mTimerIntro = 0;
	private float mTimerRound = 0;
	
	private VD_HudRoundCounter mRoundCounter = null;
	private VD_HudRoundsCounter mRoundsCounter = null;
	/// <summary>
	/// True while a round is live; it gates the attack keys and the countdown, and becoming true
	/// again ends the stats screen loop.
	/// </summary>
	private bool mUpdateRoundTimer = false;

	public int mPuntuacionPorTarget;
	public int mPuntuacionPorRonda;
	public int mPuntuacionPorTimer;
	public float mPuntuacionPorAccuracy;
	
	private int mPuntuacionRonda = 0;
	
	private float mAccuracy = 0;
	private int mTryKill = 0;
	private int mSuccessKill = 0;
	
	private GameObject mRecountQuad = null;
	private GameObject mUpSteelBlind = null;
	private GameObject mDownSteelBlind = null;
	private VD_HudRoundsCounter mRecountBetween = null;
	private GameObject mTotalCounterLogo = null;
	private GameObject mTotalCounter = null;
	/// <summary>
	/// Makes the intro open the steel doors only once, 3 seconds in.
	/// </summary>
	private bool mFirstTime = false;
	
	private VD_ShakeCamera mShakeCamera = null;
	
	public float mMinVelocity;
	public float mSumRandomVelocity;
	
	private VD_LogicTutorialCrawlaggar tutorial1;
	private VD_LogicTutorialCrawlaggar tutorial2;
	private VD_LogicTutorialCrawlaggar tutorial3;
	
	public override void Initialize()
	{
		base.Initialize();
		mPlayer = GameObject.Find ("CustodissMinigame").GetComponent<VD_LogicCustodissHeadCustodiss>();
		mCustodiesArm1 = GameObject.Find ("CustodissMinigame").transform.FindChild("Arm Left").transform.FindChild("Arm Left Top").GetComponent<VD_LogicCustodissArmCustodiss>();
		mCustodiesArm2 = GameObject.Find ("CustodissMinigame").transform.FindChild("Arm Right").transform.FindChild("Arm Right Top").GetComponent<VD_LogicCustodissArmCustodiss>();
		mRoundCounter = GameObject.Find("RoundCounter").GetComponent<VD_HudRoundCounter>();	
		mRoundsCounter = GameObject.Find("RoundsCounter").GetComponent<VD_HudRoundsCounter>();
		
		mUpSteelBlind = GameObject.Find("SteelBlindUp");
		mUpSteelBlind.GetComponent<Renderer>().enabled = false;
		mDownSteelBlind = GameObject.Find("SteelBlindDown");
		mDownSteelBlind.GetComponent<Renderer>().enabled = false;
		
		mRecountQuad = GameObject.Find("RecountQuad");
		mRecountQuad.GetComponent<Renderer>().enabled = false;
		
		tutorial1 = GameObject.Find("TutorialMinigameDown").GetComponent<VD_LogicTutorialCrawlaggar>();
		tutorial2 = GameObject.Find("TutorialMinigameLeft").GetComponent<VD_LogicTutorialCrawlaggar>();
		tutorial3 = GameObject.Find("TutorialMinigameRight").GetComponent<VD_LogicTutorialCrawlaggar>();
		
		mRecountBetween = GameObject.Find("RoundsBetweenRoundCounter").GetComponent<VD_HudRoundsCounter>();
		
		mTotalCounterLogo = GameObject.Find("TotalCounterLogo");
		mTotalCounter = GameObject.Find("TotalCounter");
		
		mObjectManager = FindObjectOfType(typeof(VD_MiniGameCustodissObjectManager)) as VD_MiniGameCustodissObjectManager;
		mObjectManager.Initialize(mMinVelocity, mSumRandomVelocity);
		
		mShakeCamera = FindObjectOfType(typeof(VD_ShakeCamera)) as VD_ShakeCamera;
	}
	
	public override void Reset()
	{
		base.Reset();
		
		mTimerIntro = 0;
		mJump = false;
		mGenerateNewRound = true;
		mTargetCount = 0;
		// Reset calls RemoveHudElements, which hides the doors, before InitSteelDoors shows them
		// again; the game therefore starts behind closed doors.
		mTimerRound = 31;
		mUpdateRoundTimer = true;
		mMinigameName = "Custodiss";
		mPuntuacionRonda = 0;
		mSuccessKill = 0;
		mTryKill = 0;
		mAccuracy = 0;
		mFirstTime = true;
		
		RemoveHudElements();
		
		InitSteelDoors();
				
		mBrushManager.ChangeMouseVisible(false);
		
		mInit = true;
	}
	
	public override void ProcessKeyboardInput()
	{
		switch( mGameState )
		{
		case TGameStates.INTRO:
			break;
			
		case TGameStates.PLAY:
			if ( mUpdateRoundTimer )
			{
				if (Input.GetKeyDown (KeyCode.A) || Input.GetKeyDown (KeyCode.LeftArrow) )
				{
					// Every press counts as an attempt even if the limb ignores it, for example
					// the head while mid-attack, so repeated presses lower accuracy.
					mTryKill++;
					mCustodiesArm1.Attack();
				}
				if (Input.GetKeyDown (KeyCode.D) || Input.GetKeyDown (KeyCode.RightArrow) )
				{
					mTryKill++;
					mCustodiesArm2.Attack();
				}
				if (Input.GetKeyDown (KeyCode.S) || Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.Space))
				{
					mTryKill++;
					mPlayer.Attack();
				}
			}
			break;
			
		case TGameStates.END:
			break;
		}
		
		// Escape is checked in every state and shows the mouse again before handing control to the
		// menu.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			mBrushManager.ChangeMouseVisible(true);
			menuManager.OnESCAction();
		}
	}

	public override void ProcessMouseInput()
	{}
	
	public void SetKillTarget()
	{
		mTargetCount--;
		mSuccessKill++;
		// The hit that brings the count to zero freezes the countdown and input, and then
		// schedules the round's scoring one second later.
		if( mTargetCount <= 0 )
		{
			mUpdateRoundTimer=false;
			StartCoroutine(FinishRound());
		}
	}
	
	private IEnumerator FinishRound()
	{
		yield return new WaitForSeconds(1);
		
		// If play stopped during the one-second wait, the round is neither scored nor shown.
		if(mPlaying)
		{
			// Example: 5 targets at 10 points plus a 50 round bonus, 12.7 s left at 2 per second
			// (24), and 5 hits from 8 tries (0.625) at 100 give 50+50+24+62 = 186.
			mPuntuacionRonda += mObjectManager.GetTargetCount()*mPuntuacionPorTarget;
			mPuntuacionRonda += mPuntuacionPorRonda;
			// Truncation makes any time under a second worth nothing, and the countdown can end
			// slightly below zero.
			if(mTimerRound >= 1)
			{
				mPuntuacionRonda += mPuntuacionPorTimer*((int)mTimerRound);
			}
			mAccuracy = (float)mSuccessKill/(float)mTryKill;
			mPuntuacionRonda += (int)(mPuntuacionPorAccuracy*mAccuracy);
			StartCoroutine(AppearNewRoundTimer());
		}
	}
	
	private IEnumerator AppearNewRoundTimer()
	{
		yield return new WaitForSeconds(1);
		
		mRecountQuad.GetComponent<Renderer>().enabled = true;
		
		mHudManager.AddHudElement("RoundsBetweenRoundCounter");
		
		mRecountBetween.SetPreText("Round: ");
		
		mRecountBetween.UpdateText();
		
		// The doors start off-screen at ±275 and close at 200 units per second, reaching ±95 in
		// about 0.9 s.
		mUpSteelBlind.transform.position = new Vector3(0, 275, -8);
		mUpSteelBlind.GetComponent<Renderer>().enabled = true;
		mDownSteelBlind.transform.position = new Vector3(0, -275, -8);
		mDownSteelBlind.GetComponent<Renderer>().enabled = true;
		
		Vector3 lPosUp = mUpSteelBlind.transform.position;
		Vector3 lPosDown = mDownSteelBlind.transform.position;
		while(mUpSteelBlind.transform.position.y > 95)
		{
			lPosUp.y -= 200*Time.deltaTime;;
			lPosDown.y += 200*Time.deltaTime;
			mUpSteelBlind.transform.position = lPosUp;
			mDownSteelBlind.transform.position = lPosDown;
			
			mRecountBetween.UpdateText();
			
			yield return null;
		}
		
		if( mGameWorldManager.PlayFx( "Piston", gameObject ) )
		{
			mGameWorldManager.ActivateRamble( RambleType.Piston, true, true, 0f );
		}
		
		// The last frame's step overshoots, so the doors are snapped to exactly ±95.
		lPosUp.y = 95;
		lPosDown.y = -95;
		mUpSteelBlind.transform.position = lPosUp;
		mDownSteelBlind.transform.position = lPosDown;
		
		mObjectManager.ResetRound();
		
		// Kills, time and accuracy appear half a second apart, each with a sound.
		yield return new WaitForSeconds(0.5f);
		mHudManager.AddHudElement("KillsLogo");
		mHudManager.AddHudElement("KillsCounter");
		
		mGameWorldManager.PlayFx( "Flower_grab2", gameObject );
		
		yield return new WaitForSeconds(0.5f);
		mHudManager.AddHudElement("TimeCounterLogo");
		mHudManager.AddHudElement("TimeCounter");
		
		mGameWorldManager.PlayFx( "Flower_grab2", gameObject );
		
		yield return new WaitForSeconds(0.5f);
		mHudManager.AddHudElement("AccuracyLogo");
		mHudManager.AddHudElement("AccuracyCounter");
		
		mGameWorldManager.PlayFx( "Flower_grab2", gameObject );
		
		yield return new WaitForSeconds(0.5f);
		
		mTotalCounterLogo.transform.localScale = Vector3.zero;
		mTotalCounter.transform.localScale = Vector3.zero;
		
		Vector3 lNewScale = Vector3.zero;
		
		mHudManager.AddHudElement("TotalCounterLogo");
		mHudManager.AddHudElement("TotalCounter");
		
		// The total grows from zero at 2.5 per second, so it reaches full size in about 0.4 s
		// before the next-round button appears.
		while(mTotalCounter.transform.localScale.x < 1)
		{
			float lConst = 2.5f*Time.deltaTime;
			
			lNewScale.x += lConst;
			lNewScale.y += lConst;
			lNewScale.z += lConst;
			
			mTotalCounterLogo.transform.localScale = lNewScale;
			mTotalCounter.transform.localScale = lNewScale;
			
			yield return null;
		}
		
		mTotalCounterLogo.transform.localScale = new Vector3(1, 1, 1);
		mTotalCounter.transform.localScale = new Vector3(1, 1, 1);
		
		mGameWorldManager.PlayFx( "Thunder", gameObject );
		
		mHudManager.AddHudElement("ButtonNextRound");
		
		bool lAumenta = true;
		// The total pulses between 0.8 and 1.2 scale at 0.5 per second until Return is pressed
		// here or StartNewRound sets mGenerateNewRound from the button.
		while(!mGenerateNewRound && !mUpdateRoundTimer)
		{
			float lConst = 0.5f*Time.deltaTime;
			
			if(lAumenta)
			{
				if( lNewScale.x > 1.2f )
				{
					lAumenta = false;
				}else{
					lNewScale.x += lConst;
					lNewScale.y += lConst;
					lNewScale.z += lConst;
				}
				
			}else{
				if( lNewScale.x < 0.8 )
				{
					lAumenta = true;
				}else{
					lNewScale.x -= lConst;
					lNewScale.y -= lConst;
					lNewScale.z -= lConst;
				}
			}
			
			mTotalCounter.transform.localScale = lNewScale;
			
			if( Input.GetKeyDown( KeyCode.Return ) )
			{
				mGenerateNewRound = true;
				SetPuntuation(mPuntuacionRonda);
				break;
			}
			
			yield return null;
		}
		
		// The stats screen is then torn down and the doors reopen for the new round that
		// PlayGameState builds.
		mTotalCounterLogo.transform.localScale = new Vector3(1, 1, 1);
		mTotalCounter.transform.localScale = new Vector3(1, 1, 1);
		
		mHudManager.RemoveHudElement("RoundsBetweenRoundCounter");
		
		mHudManager.RemoveHudElement("KillsLogo");
		mHudManager.RemoveHudElement("KillsCounter");
		
		mHudManager.RemoveHudElement("AccuracyLogo");
		mHudManager.RemoveHudElement("AccuracyCounter");
		
		mHudManager.RemoveHudElement("TimeCounterLogo");
		mHudManager.RemoveHudElement("TimeCounter");
		
		mHudManager.RemoveHudElement("TotalCounterLogo");
		mHudManager.RemoveHudElement("TotalCounter");
		
		mHudManager.RemoveHudElement("ButtonNextRound");
		
		mRecountQuad.GetComponent<Renderer>().enabled = false;
		
		StartCoroutine(DisappearNewRoundTimer());
	}
	
	private IEnumerator DisappearNewRoundTimer()
	{
		// Starts from the same closed position InitSteelDoors uses; the doors part at 200 units
		// per second until the top one passes 275, and then both are hidden.
		mUpSteelBlind.transform.position = new Vector3(0, 97, -8);
		mUpSteelBlind.GetComponent<Renderer>().enabled = true;
		mDownSteelBlind.transform.position = new Vector3(0, -90, -8);
		mDownSteelBlind.GetComponent<Renderer>().enabled = true;
		
		Vector3 lPosUp = mUpSteelBlind.transform.position;
		Vector3 lPosDown = mDownSteelBlind.transform.position;
		while(mUpSteelBlind.transform.position.y < 275)
		{
			lPosUp.y += 200*Time.deltaTime;;
			lPosDown.y -= 200*Time.deltaTime;
			mUpSteelBlind.transform.position = lPosUp;
			mDownSteelBlind.transform.position = lPosDown;
			yield return null;
		}
		
		mUpSteelBlind.GetComponent<Renderer>().enabled = false;
		mDownSteelBlind.GetComponent<Renderer>().enabled = false;
	}
	
	private void InitSteelDoors()
	{
		mUpSteelBlind.transform.position = new Vector3(0, 97, -8);
		mUpSteelBlind.GetComponent<Renderer>().enabled = true;
		mDownSteelBlind.transform.position = new Vector3(0, -90, -8);
		mDownSteelBlind.GetComponent<Renderer>().enabled = true;
	}
	
	public void StartNewRound()
	{
		// Passes the round's points to SetPuntuation, matching what the Return key does on the
		// stats screen.
		mGenerateNewRound = true;
		SetPuntuation(mPuntuacionRonda);
	}
	
	public void SetKillFriend()
	{
		mPlaying=false;
	}
	
	public void SetPicarEnSuelo()
	{
		// The jump is rate-limited by mJump, but the camera shakes on every call.
		if(!mJump){
			mJump = true;
			StartCoroutine(ResetJump());
			mObjectManager.HacerSaltarObjetos();
		}
		mShakeCamera.ShakeCamera();
	}
	
	private IEnumerator ResetJump()
	{
		yield return new WaitForSeconds(0.5f);
		
		mJump=false;
	}
	
	public int GetKillsInRound()
	{
		return mSuccessKill;
	}
	
	public float GetTimerCount()
	{
		return mTotalTimeRound;
	}
	
	public float GetAccuracyRound()
	{
		return mAccuracy;
	}
	
	public float GetRoundTimer()
	{
		return mTimerRound;
	}
	
	public int GetPointsInRound()
	{
		return mPuntuacionRonda;
	}
	
	void Update()
	{
		if ( !IsInitialized() ) 
		{
		    return;
		}

		// Nothing advances while the menu is in a pause state or before Reset has set mInit.
		if( mInit && !menuManager.IsPauseGameState(menuManager.GetGameState()) )
		{
		    switch( mGameState )
			{
				case TGameStates.INTRO:
				{
				    // After 5 seconds the round HUD and tutorials appear, and the state switches
				    // to PLAY, where mGenerateNewRound, already true from Reset, builds the first
				    // round.
				    if( mTimerIntro < 5f )
				    {
				        IntroGameState();
				    }
				    else
				    {
				        mTotalTimeRound = 0;
				        mHudManager.AddHudElement("Puntuaciones");
						mHudManager.AddHudElement("RoundCounter");
				        mHudManager.AddHudElement("RoundsCounter");
				        mHudManager.AddHudElement("TimeRoundLogo");
				        mRoundsCounter.SetPreText("Round: ");
				        mRoundCounter.UpdateText();
				        StartCoroutine(DisappearLogo());
				        
				        tutorial1.FadeIn();
						tutorial2.FadeIn();
						tutorial3.FadeIn();
				        
						mGameState = TGameStates.PLAY;
				    }
				    break;
				}
				
				case TGameStates.PLAY:
				{
					if( mPlaying )
				    {
						PlayGameState();
				    }
					else
					{
						// This branch runs once: it removes the round HUD, starts the finish menu
						// and moves to END, which does nothing.
						mHudManager.RemoveHudElement("RoundCounter");
				        mHudManager.RemoveHudElement("RoundsCounter");
				        mHudManager.RemoveHudElement("TimeRoundLogo");
						StartCoroutine(SpawnFinishMenu());
						mGameState = TGameStates.END;
				    }
				    break;
				}
				
				case TGameStates.END:
				{
					EndGameState();
				    break;
				}
		    }
		}
	}
	
	public void Unpause()
	{
		mBrushManager.ChangeMouseVisible(false);
	}
	
	public void IntroGameState()
	{
		mTimerIntro += Time.deltaTime;
		if(mFirstTime && mTimerIntro > 3)
		{
			StartCoroutine(DisappearNewRoundTimer());
			mFirstTime = false;
		}
		AppearLogo();
	}
	
	public void PlayGameState()
	{
		mTotalTimeRound += Time.deltaTime;
		
		if(mGenerateNewRound)
		{
			// Each new round restarts the 31-second countdown, takes its target count from the
			// object manager and clears all per-round scores and counters.
			mTimerRound=31f;
			mObjectManager.UpdateRound();
			mTargetCount = mObjectManager.GetTargetCount();
			mGenerateNewRound = false;
			mUpdateRoundTimer = true;
			mRoundCount++;
			mPuntuacionRonda = 0;
			mSuccessKill = 0;
			mTryKill = 0;
			mAccuracy = 0;
			mTotalTimeRound = 0;
			
		}else{
			// The countdown stops once it drops below zero and is frozen while the stats screen is
			// shown; the object manager is not updated on the frame a round is generated.
			if ( mUpdateRoundTimer && mTimerRound >= 0 )
			{
				mTimerRound -= Time.deltaTime;
				mRoundsCounter.UpdateText();
			}
			
			mObjectManager.UpdateManager();
		}
		
		mRoundCounter.UpdateText();
	}
	
	public void EndGameState()
	{}
	
	public override void EndLevel()
	{
	    base.EndLevel();
		RemoveHudElements();
		
		mBrushManager.ChangeMouseVisible(true);
	}
	
	private void RemoveHudElements()
	{
		// Removes every HUD element name this minigame adds, and hides the doors and the recount
		// quad.
		mHudManager.RemoveHudElement("RoundCounter");
		mHudManager.RemoveHudElement("RoundsCounter");
		mHudManager.RemoveHudElement("TimeRoundLogo");
		
		mHudManager.RemoveHudElement("RoundsBetweenRoundCounter");
		
		mHudManager.RemoveHudElement("KillsLogo");
		mHudManager.RemoveHudElement("KillsCounter");
		
		mHudManager.RemoveHudElement("AccuracyLogo");
		mHudManager.RemoveHudElement("AccuracyCounter");
		
		mHudManager.RemoveHudElement("TimeCounterLogo");
		mHudManager.RemoveHudElement("TimeCounter");
		
		mHudManager.RemoveHudElement("TotalCounterLogo");
		mHudManager.RemoveHudElement("TotalCounter");
		
		mHudManager.RemoveHudElement("ButtonNextRound");
		
		mUpSteelBlind.GetComponent<Renderer>().enabled = false;
		mDownSteelBlind.GetComponent<Renderer>().enabled = false;
		mRecountQuad.GetComponent<Renderer>().enabled = false;
	}
}
