/*
 * Runs a minigame on top of the shared minigame controller. Initialize wires up the HUD life
 * icons, the four multiplier icons and the flash effects, and must run before Reset, which reads
 * what it fills and restores per-round state. Once LateReset sets mInit, Update drives an intro,
 * play and end state machine, updating the object manager each frame, while the public hooks
 * SetPlayerShoot*, SetLife and SetMultiplicador react to hits. A multiplier pickup doubles
 * mMultiplicadorPuntos up to eight and flies an icon to a fixed point. Coroutines count the
 * multiplier down and reset it after totalMultiplicatorTime seconds, blinking the icon near the
 * end, and Escape and Unpause toggle a local pause that freezes these timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VD_MiniGameShyphonithLogic : VD_MiniGameController
{
	private VD_MinigameShyphonithObjectManager mShyphonithMinigame;
	private VD_LogicPlayerShyphonith mShyphonithLogic;
	/// <summary>
	/// Holds a prefab until Initialize replaces it with the spawned instance, which Reset and
	/// Unpause hand to the brush manager as the cursor.
	/// </summary>
	public GameObject mMinigameCursor;

	/// <summary>
	/// Starting life count; Reset shows this many icons from mLifeObjects, so it must not exceed
	/// the five icons registered in Initialize.
	/// </summary>
	public int mMaxLifes = 5; 
	private int mLife; 
	/// <summary>
	/// Life icons in slot order; index i is visible while mLife is greater than i, which SetLife
	/// keeps true as it adds or removes one.
	/// </summary>
	private List<VD_HudElement> mLifeObjects; 
	/// <summary>
	/// Seconds spent in the intro; Update leaves INTRO once this reaches 5.
	/// </summary>
	private float mTimerIntro;
	

	/// <summary>
	/// Fractional growth per second of the boom flash; at 0.1 the scale rises about 10% per second,
	/// reaching roughly 1.05 by the time the flash hides after 0.5 seconds.
	/// </summary>
	public float boomSizeIncr = 0.1f;
	/// <summary>
	/// Scale added per second to an icon that is still flying in, starting from 0.2.
	/// </summary>
	public float multiplicadorSizeIncr = 0.1f;
	/// <summary>
	/// Amplitude of the icon pulse: the scale swings between 1 minus and 1 plus this value.
	/// </summary>
	public float multiplicadorSizeScaling = 0.1f;
	public float scalingSpeed = 3.0f;
	/// <summary>
	/// Seconds a multiplier lasts after each pickup.
	/// </summary>
	public float totalMultiplicatorTime=10.0f;
	/// <summary>
	/// When the remaining multiplier time drops below this many seconds, the current icon starts
	/// blinking.
	/// </summary>
	public float fadeOutTime=3.0f;
	/// <summary>
	/// Angular speed of the blink; the icon is hidden while sin(time * fadeoutSpeed) is negative,
	/// so at 1.0 it alternates about every 3.14 seconds.
	/// </summary>
	public float fadeoutSpeed = 1.0f;

	protected VD_HudElementTextured mBoomFlash;

	/// <summary>
	/// Tuning values that Reset forwards unchanged, in this order, to the object manager's
	/// InitializeValues.
	/// </summary>
	public float MinimaVelocidad;
	public float MaximaVariacionVelocidad;
	public float MinimoAngulo;
	public float MaximaVariacionAngulo;

	public float TimerCambioVelocidad;
	public float FactorCambioVelocidad;
	public float TiempoRespawnObjects;
	public float TiempoCambioRespawn;
	public float FactorCambioRespawn;
	public float MinimoTiempoRespawn;
	public float FactorTiempoVelocidadCaidaLibre;
	public float RangoProbabilidadTarget;
	public float RangoProbabilidadBonus;
	public float RangoProbabilidadBomb;

	/// <summary>
	/// Each icon has a Getting flag that is true from the pickup until MultiplicadorAnimation
	/// brings it to its target; while set, the icon grows instead of pulsing and, for x4 and x8,
	/// the blink acts on the icon below it.
	/// </summary>
	private GameObject mMultiplicadorObjectx2;
	private bool mMultiplicadorObjectx2Getting;
	private GameObject mMultiplicadorObjectx4;
	private bool mMultiplicadorObjectx4Getting;
	private GameObject mMultiplicadorObjectx8;
	private bool mMultiplicadorObjectx8Getting;
	private GameObject mMultiplicadorObjectx8Extra;
	private bool mMultiplicadorObjectx8ExtraGetting;
	/// <summary>
	/// Pulse scale recomputed on each unpaused frame; icons that are not flying are set to it.
	/// </summary>
	public float currentMultiplierScale;
	
	/// <summary>
	/// Remaining multiplier seconds: set to totalMultiplicatorTime on pickup, counted down by
	/// MultiplicadorCounterAnimation and clamped at 0; -1 is written by Reset and
	/// DisableMultiplicador.
	/// </summary>
	private float mMultiplicadorTime;
	private VD_HudMultiplicadorCounter mMultiplicadorCounter;
	/// <summary>
	/// Scale captured in Initialize so Reset can put the counter back to it.
	/// </summary>
	private Vector3 mInitialScaleMultiplicadorCounter; 

	/// <summary>
	/// Local pause set by Escape and cleared by Unpause; it freezes the pulse, the blink, the boom
	/// growth and both multiplier timers.
	/// </summary>
	private bool mPaused;
	/// <summary>
	/// True if the blink branch ran last frame; lets blinking go on while a newer icon is still
	/// flying, even after a pickup has topped the time up again.
	/// </summary>
	bool wasFadingOut;

	/// <summary>
	/// Screen mouse position saved on Escape and restored by Unpause; Reset clears it.
	/// </summary>
	private Vector3 mMousePosition;


	public override void Initialize ()
	{
		base.Initialize ();

		mShyphonithMinigame = FindObjectOfType(typeof(VD_MinigameShyphonithObjectManager)) as VD_MinigameShyphonithObjectManager;
		mShyphonithMinigame.Initialize ();
		mShyphonithLogic = FindObjectOfType(typeof(VD_LogicPlayerShyphonith)) as VD_LogicPlayerShyphonith;

		// The order of these Add calls becomes the life slot order used by Reset and SetLife.
		mLifeObjects = new List<VD_HudElement> ();
		mHudManager.AddHudElement ("MinigameLifeBase");
		mHudManager.AddHudElement ("MinigameLife1");
		VD_HudElement lLife1 = mHudManager.GetHudElement ("MinigameLife1");
		mLifeObjects.Add (lLife1);
		mHudManager.AddHudElement ("MinigameLife2");
		VD_HudElement lLife2 = mHudManager.GetHudElement ("MinigameLife2");
		mLifeObjects.Add (lLife2);
		mHudManager.AddHudElement ("MinigameLife3");
		VD_HudElement lLife3 = mHudManager.GetHudElement ("MinigameLife3");
		mLifeObjects.Add (lLife3);
		mHudManager.AddHudElement ("MinigameLife4");
		VD_HudElement lLife4 = mHudManager.GetHudElement ("MinigameLife4");
		mLifeObjects.Add (lLife4);
		mHudManager.AddHudElement ("MinigameLife5");
		VD_HudElement lLife5 = mHudManager.GetHudElement ("MinigameLife5");
		mLifeObjects.Add (lLife5);
		
		
		mMultiplicadorObjectx2 = GameObject.Find("MinigameMultiplicadorIconx2");
		mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
		
		mMultiplicadorObjectx4 = GameObject.Find("MinigameMultiplicadorIconx4");	
		mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
		
		mMultiplicadorObjectx8 = GameObject.Find("MinigameMultiplicadorIconx8");
		mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
		
		mMultiplicadorObjectx8Extra = GameObject.Find("MinigameMultiplicadorIconx8Extra");
		mMultiplicadorObjectx8Extra.GetComponent<Renderer>().enabled = false;
		
		
		// From here on mMinigameCursor refers to the spawned instance, not the prefab.
		mMinigameCursor = Instantiate(mMinigameCursor,new Vector3(0.0f,0.0f,-10.0f),Quaternion.Euler(0.0f,180.0f,0.0f)) as GameObject;
		
		mHudFlash = GameObject.Find("HudFlash").GetComponent<VD_HudBackgroundTextureMinigame>();
		mBoomFlash = GameObject.Find("BoomFlash").GetComponent<VD_HudElementTextured>();

		mMultiplicadorCounter = GameObject.Find ("MultiplicadorCounter").GetComponent<VD_HudMultiplicadorCounter> ();
		mInitialScaleMultiplicadorCounter = mMultiplicadorCounter.transform.localScale; 
	}

	/// <summary>
	/// Restores per-round state; the two loops first hide every life icon and then show the first
	/// mLife, e.g. all 5 when mMaxLifes is 5.
	/// </summary>
	public override void Reset ()
	{
		base.Reset ();

		mLife = mMaxLifes;
		currentMultiplierScale =1.0f;

		wasFadingOut=false;	
		mMultiplicadorObjectx2Getting = false;
		mMultiplicadorObjectx4Getting = false;
		mMultiplicadorObjectx8Getting = false;
		mMultiplicadorObjectx8ExtraGetting = false;

		for (int i =0;i<mLifeObjects.Count;i++) {
			mLifeObjects[i].GetComponent<Renderer>().enabled = false;
		}
		for (int i =0;i<mLife;i++) {
			mLifeObjects[i].GetComponent<Renderer>().enabled = true;
		}

		mTimerIntro = 0;
		mMinigameName = "Shyphonith";
		// -1 marks no active multiplier; the countdown coroutine is stopped just below, so the
		// value stays -1 until PLAY begins.
		mMultiplicadorTime=-1.0f;
		
		mBrushManager.ChangeMouseCursor (mMinigameCursor);

		mMultiplicadorCounter.transform.localScale = mInitialScaleMultiplicadorCounter;
		// Stopping by name works only because the coroutine is started by name at the end of the
		// intro.
		StopCoroutine ("MultiplicadorCounterAnimation");

		mPaused = false;

		mShyphonithMinigame.InitializeValues (MinimaVelocidad,
		                                      MaximaVariacionVelocidad,
		                                      MinimoAngulo,
		                                      MaximaVariacionAngulo,
		                                     
		                                      TimerCambioVelocidad,
		                                      FactorCambioVelocidad,
		                                      TiempoRespawnObjects,
		                                      TiempoCambioRespawn,
		                                      FactorCambioRespawn,
		                                      MinimoTiempoRespawn,
		                                      FactorTiempoVelocidadCaidaLibre,
		                                      RangoProbabilidadTarget,
		                                      RangoProbabilidadBonus,
		                                      RangoProbabilidadBomb);

		mMousePosition = Vector3.zero;
		inputManager.ResetMousePosition ();
	}

	/// <summary>
	/// Setting mInit lets Update run the state machine; until then Update only grows the boom
	/// flash.
	/// </summary>
	public void LateReset ()
	{
		mHudFlash.SetColor (LoadingColor.White);
		mHudFlash.Hide ();
		mBoomFlash.Hide ();
		mInit = true;
	}

	/// <summary>
	/// Escape restores the normal cursor, pauses the local timers and remembers the mouse position
	/// so Unpause can put it back.
	/// </summary>
	public override void ProcessKeyboardInput()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			mBrushManager.ResetMouseCursor();
			mPaused = true;

			mMousePosition = inputManager.GetScreenMousePosition ();
			menuManager.OnESCAction ();
		}
	}

	public override void ProcessMouseInput()
	{
	
	}

	
	public void Update()
	{

		if (!IsInitialized ()) {
			return;
		}

		// The state machine runs only while the menu is not in a pause state; the pulse and blink
		// below depend only on mPaused.
		if (mInit)
		{
			if (!menuManager.IsPauseGameState(menuManager.GetGameState()))
			{		
				switch (mGameState)
				{
				case TGameStates.INTRO: 						// intro
					// The intro lasts 5 seconds of accumulated deltaTime; on the first frame past
					// that, the score HUD, the logo exit, the player shot and the multiplier
					// countdown all start together.
					if (mTimerIntro < 5) {
						IntroGameState ();
					} 
					else {
						mHudManager.AddHudElement("Puntuaciones");
						StartCoroutine(DisappearLogo());
						mShyphonithLogic.ShootPosition();
						StartCoroutine ("MultiplicadorCounterAnimation");
						mGameState = TGameStates.PLAY;			
					}
					break;
					
				case TGameStates.PLAY:							// play
					// mPlaying is cleared elsewhere, for example by SetLife at zero lives; this
					// branch then hides the multiplier icons and the cursor once and moves to END,
					// so it is not repeated.
					if (mPlaying) {
						PlayGameState ();
					} else {
						StopCoroutine("DisableMultiplicador");
						mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
						mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
						mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
						mMultiplicadorObjectx8Extra.GetComponent<Renderer>().enabled = false;

						mBrushManager.ResetMouseCursor();
						mBrushManager.ChangeMouseVisible(false);
						StartCoroutine(SpawnFinishMenu());
						mShyphonithLogic.RedoAttack();
						mGameState = TGameStates.END;
					}
					break;
					
				case TGameStates.END:							// end
					EndGameState ();
					break;
				}
			}
			if(!mPaused)
			{
				// The pulse frequency scales with the multiplier, so at 8 it oscillates four times
				// faster than at 2; with a scaling of 0.1 the scale ranges from 0.9 to 1.1.
				currentMultiplierScale = 1.0f+Mathf.Sin(Time.time * mMultiplicadorPuntos)*multiplicadorSizeScaling;

				SetMultiplicadorSize(mMultiplicadorObjectx2,mMultiplicadorObjectx2Getting);
				SetMultiplicadorSize(mMultiplicadorObjectx4,mMultiplicadorObjectx4Getting);
				SetMultiplicadorSize(mMultiplicadorObjectx8,mMultiplicadorObjectx8Getting);
				SetMultiplicadorSize(mMultiplicadorObjectx8Extra,mMultiplicadorObjectx8ExtraGetting);

				// Blinks during the last fadeOutTime seconds, and keeps blinking while a newly
				// picked x4 or x8 icon is still flying if it was already blinking.
				if(mMultiplicadorTime < fadeOutTime || (wasFadingOut && (mMultiplicadorObjectx4Getting || mMultiplicadorObjectx8Getting || mMultiplicadorObjectx8ExtraGetting)))
				{
					if(Mathf.Sin(Time.time * fadeoutSpeed) < 0)
					{
						// While x4 or x8 is flying, the icon below it blinks instead; there is no
						// case for 1, so nothing blinks without a multiplier.
						switch(mMultiplicadorPuntos)
						{
						case 2:
							mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
							break;
						case 4:
							if(mMultiplicadorObjectx4Getting)
							{
								mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
							}
							else
							{
								mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
							}
							break;
						case 8:
							if(mMultiplicadorObjectx8Getting)
							{
								mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
							}
							else
							{
								mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
							}	
							break;

						}
					}
					else
					{
						switch(mMultiplicadorPuntos)
						{
						case 2:
							mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = true;
							break;
						case 4:
							if(mMultiplicadorObjectx4Getting)
							{
								mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = true;
							}
							else
							{
								mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = true;
							}
							break;
						case 8:
							if(mMultiplicadorObjectx8Getting)
							{
								mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = true;
							}
							else
							{
								mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = true;
							}	
							break;
						}
					}
					wasFadingOut = true;
				}
				else
				{
					wasFadingOut = false;
				}
			}
		}

		// Exponential growth: each frame adds boomSizeIncr times the current scale times
		// deltaTime, so growth starts again from 1 whenever FlashHudLoading resets the scale.
		if(!mPaused && mBoomFlash.isAddedToHudManager && !mBoomFlash.IsHidden())
		{
			mBoomFlash.transform.localScale += mBoomFlash.transform.localScale * boomSizeIncr * Time.deltaTime;
		}
			
	}

	/// <summary>
	/// Icons at rest follow the pulse scale; a flying icon grows from 0.2 by multiplicadorSizeIncr
	/// per second and is capped at the pulse scale. At 0.1 per second it would need about 8 seconds
	/// to reach 1.0, but clearing the flag on arrival snaps it straight to the pulse.
	/// </summary>
	void SetMultiplicadorSize(GameObject multiplicador,bool getting)
	{
			if(!getting)
			{
				multiplicador.transform.localScale = Vector3.one*currentMultiplierScale;
			}
			else
			{
				multiplicador.transform.localScale += Vector3.one*Time.deltaTime*multiplicadorSizeIncr;
				if(multiplicador.transform.localScale.x >= currentMultiplierScale)
				{
					multiplicador.transform.localScale = Vector3.one*currentMultiplierScale;
				}
			}
	}

	/// <summary>
	/// Counterpart to Escape in ProcessKeyboardInput: reapplies the minigame cursor and restores
	/// the saved mouse position.
	/// </summary>
	public void Unpause()
	{
		mBrushManager.ChangeMouseCursor (mMinigameCursor);
		mPaused = false;
		inputManager.SetMousePosition (mMousePosition);
	}

	/// <summary>
	/// All three shot hooks fire the player at the given position; the bonus and bomb versions also
	/// play a sound, and the bomb one triggers the red flash and the boom at that point.
	/// </summary>
	public void SetPlayerShootBonus(Vector3 aPosition)
	{
		mGameWorldManager.PlayFx ("Flower_grab2",
		                          gameObject,
		                          true);
		
		mShyphonithLogic.Shoot (aPosition);
	}

	public void SetPlayerShootBomb(Vector3 aPosition)
	{
		mGameWorldManager.PlayFx ("Thunder", gameObject);
		mShyphonithLogic.Shoot (aPosition);
		FlashHudLoading (aPosition);
	}

	public void SetPlayerShootBox(Vector3 aPosition)
	{
		mShyphonithLogic.Shoot (aPosition);
	}

	/// <summary>
	/// Ignored unless playing. Adding shows the icon at index mLife before incrementing, so 3 lives
	/// shows slot 3 and becomes 4; removing decrements first and hides that slot, so 1 becomes 0
	/// and hides slot 0. Reaching zero clears mPlaying, which blocks further calls and lets Update
	/// move to END, so the index never goes negative.
	/// </summary>
	public void SetLife (bool aSuma)
	{
		if (mPlaying) {
			if (aSuma) {
				if (mLife < mMaxLifes) {
					mLifeObjects [mLife].GetComponent<Renderer> ().enabled = true;
					mLife++;
				}
			} else {
				mLife--;
				mLifeObjects [mLife].GetComponent<Renderer> ().enabled = false;
				if (mLife <= 0) {
					mGameWorldManager.PlayFx ("Crawlaggar_dies", gameObject);
					mPlaying = false;
				} else {
					mGameWorldManager.PlayFx ("Crawlaggar_crashes", gameObject);
				}
			}
		}
	}

	public void IntroGameState()
	{
		mTimerIntro += Time.deltaTime;
		AppearLogo ();
	}


	public void PlayGameState()
	{
		mShyphonithMinigame.UpdateManager ();
		mMultiplicadorCounter.UpdateText ();
		
	}

	public void EndGameState()
	{

	}

	/// <summary>
	/// Each pickup restarts the timer and doubles the multiplier from 1 to 2, 4 and 8, where it
	/// stays. The matching icon is placed at the pickup point at scale 0.2 and marked as flying; a
	/// pickup at 8 whose x8 icon has already landed uses the extra x8 icon instead and stops the
	/// running flight.
	/// </summary>
	public void SetMultiplicador( Vector3 aPositionAppearIcon)
	{
		bool isMovingIcon = true;
		bool wasGettingx8 = false;

		// Stopped so that the restart below gives a fresh full duration instead of two overlapping
		// timers.
		StopCoroutine ("DisableMultiplicador");

		// Must be checked before doubling, so that a repeat pickup at 8 can be told apart from
		// reaching 8 now.
		if (mMultiplicadorPuntos == 8 && !mMultiplicadorObjectx8Getting) {
			wasGettingx8 = true;
		}

		if (mMultiplicadorPuntos * 2 <= 8) {
			mMultiplicadorPuntos = mMultiplicadorPuntos * 2; 
		}

		mMultiplicadorTime=totalMultiplicatorTime;
		
		if(isMovingIcon)
		{
			switch(mMultiplicadorPuntos)
			{
			case 2:
				mMultiplicadorObjectx2.transform.position=aPositionAppearIcon;
				mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = true;
				mMultiplicadorObjectx2.transform.localScale = Vector3.one * 0.2f; 
				mMultiplicadorObjectx2Getting = true;
				break;
			case 4:
				mMultiplicadorObjectx4.transform.position=aPositionAppearIcon;
				mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = true;
				mMultiplicadorObjectx4.transform.localScale = Vector3.one * 0.2f; 
				mMultiplicadorObjectx4Getting = true;
				break;
			case 8:
				if(wasGettingx8)
				{
					StopCoroutine("MultiplicadorAnimation");
					mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
					mMultiplicadorObjectx8Extra.transform.position=aPositionAppearIcon;
					mMultiplicadorObjectx8Extra.GetComponent<Renderer>().enabled = true;
					mMultiplicadorObjectx8Extra.transform.localScale = Vector3.one * 0.2f; 
					mMultiplicadorObjectx8ExtraGetting = true;
				}
				else
				{
					mMultiplicadorObjectx8.transform.position=aPositionAppearIcon;
					mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = true;
					mMultiplicadorObjectx8.transform.localScale = Vector3.one * 0.2f;
					mMultiplicadorObjectx8Getting = true;
				}
				break;
			}
			// The flight coroutine receives the new multiplier and uses it to choose which icon to
			// move.
			StartCoroutine("MultiplicadorAnimation",mMultiplicadorPuntos);
			StartCoroutine ("DisableMultiplicador");
		}
	}

	/// <summary>
	/// Keeps the boom flash's own z, resets its scale to 1 for the growth in Update, and hides both
	/// flashes after 0.5 seconds.
	/// </summary>
	public void FlashHudLoading( Vector3 aPosition )
	{
		mHudManager.AddHudElement ("BoomFlash");
		mHudManager.AddHudElement ("HudFlash");
		mHudFlash.SetColor (LoadingColor.Red);
		mHudFlash.Show (false, false);
		aPosition.z = mBoomFlash.transform.position.z;
		mBoomFlash.transform.localScale = Vector3.one;
		mBoomFlash.transform.position = aPosition;
		mBoomFlash.Show ();
		StartCoroutine (HideHudFlash (0.5f));
		StartCoroutine (HideBoomFlash (0.5f));
	}

	private IEnumerator HideBoomFlash( float aTime )
	{
		yield return new WaitForSeconds(aTime);
		mBoomFlash.Hide();
	}

	/// <summary>
	/// Removes what Initialize and the intro added to the HUD, hides the multiplier icons and the
	/// flashes, and stops the timer coroutines that were started by name.
	/// </summary>
	public override void EndLevel ()
	{
		base.EndLevel ();

		mHudManager.RemoveHudElement ("MinigameLife1");
		mHudManager.RemoveHudElement ("MinigameLife2");
		mHudManager.RemoveHudElement ("MinigameLife3");
		mHudManager.RemoveHudElement ("MinigameLife4");
		mHudManager.RemoveHudElement ("MinigameLife5");
		mHudManager.RemoveHudElement ("MinigameLifeBase");
		
		StopCoroutine("DisableMultiplicador");
		mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx8Extra.GetComponent<Renderer>().enabled = false;

		mBoomFlash.Hide ();
		mHudFlash.Hide ();
		mHudManager.RemoveHudElement ("MenuCounter");
		
		mBrushManager.ResetMouseCursor ();

		StopCoroutine ("MultiplicadorCounterAnimation");

	}

	/// <summary>
	/// Drops the multiplier to 1 at once, hiding all icons, stopping any flight and clearing every
	/// Getting flag.
	/// </summary>
	public void ResetMultiplicador()
	{
		mMultiplicadorPuntos=1;
		mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx8Extra.GetComponent<Renderer>().enabled = false;
		StopCoroutine("MultiplicadorAnimation");
		mMultiplicadorObjectx2Getting = false;
		mMultiplicadorObjectx4Getting = false;
		mMultiplicadorObjectx8Getting = false;
		mMultiplicadorObjectx8ExtraGetting = false;
	}
	
	/// <summary>
	/// Moves the newly shown icon to the fixed point (-200, 150) at 400 units per second. It then
	/// clears the icon's flying flag and hides the icon it replaces: x4 hides x2, x8 hides x4, and
	/// the extra x8 hides itself so the landed x8 stays. In the extra case, x8 is re-enabled first
	/// so it stays visible during that flight.
	/// </summary>
	IEnumerator MultiplicadorAnimation(int aIndex)
	{
		Vector3 lObjectivePos = new Vector3(-200.0f,150.0f,0.0f);
		Vector3 lNewPos = Vector3.zero;
		bool usingExtra = false;

		GameObject lMultiplicadorNew=null;
		GameObject lMultiplicadorOld=null;
		switch(aIndex)
		{
		case 2:
			lMultiplicadorNew = mMultiplicadorObjectx2;
			lMultiplicadorOld = null;
			break;
		case 4:
			lMultiplicadorNew = mMultiplicadorObjectx4;
			lMultiplicadorOld = mMultiplicadorObjectx2;
			break;
		case 8:
			if(mMultiplicadorObjectx8ExtraGetting)
			{
				lMultiplicadorNew = mMultiplicadorObjectx8Extra;
				lMultiplicadorOld = mMultiplicadorObjectx8;
				usingExtra = true;
			}
			else
			{
				lMultiplicadorNew = mMultiplicadorObjectx8;
				lMultiplicadorOld = mMultiplicadorObjectx4;
				usingExtra = false;
			}
			break;
		default:
			break;
		}
		
		if(lMultiplicadorOld)
		{
			if(usingExtra)
			{
				lMultiplicadorOld.GetComponent<Renderer>().enabled = true;
			}
			else
			{
				lMultiplicadorNew.GetComponent<Renderer>().enabled = true;
			}
		}

		
		// The direction is computed once in 3D against a target at z 0, while the position is
		// forced to z -7 each step; with matching z, a trip from (200, -150) covers 500 units in
		// 1.25 seconds.
		Vector3 lDirector = lObjectivePos - lMultiplicadorNew.transform.position;
		lDirector = lDirector.normalized;
		
		// Records which side of the target the icon starts on, so each axis can be snapped to the
		// target once it passes it.
		bool lPositivoX = false;
		bool lPositivoY = false;
		if(lMultiplicadorNew.transform.position.x < lObjectivePos.x)
		{
			lPositivoX = true;
		}
		if(lMultiplicadorNew.transform.position.y < lObjectivePos.y)
		{
			lPositivoY = true;
		}
		
		// The exact float comparison ends the loop only because the snaps below set each axis
		// exactly to the target value.
		while(lMultiplicadorNew.transform.position.x != lObjectivePos.x || lMultiplicadorNew.transform.position.y != lObjectivePos.y)
		{
			lNewPos = lMultiplicadorNew.transform.position;
			lNewPos.z = -7.0f;
			lNewPos.x +=   lDirector.x * 400.0f * Time.deltaTime;
			lNewPos.y += lDirector.y * 400.0f * Time.deltaTime;
			
			if(lPositivoX)
			{
				if(lNewPos.x >= lObjectivePos.x)
				{
					lNewPos.x = lObjectivePos.x;
				}
			}
			else
			{
				if(lNewPos.x <= lObjectivePos.x)
				{
					lNewPos.x = lObjectivePos.x;
				}
			}
			
			if(lPositivoY)
			{
				if(lNewPos.y >= lObjectivePos.y)
				{
					lNewPos.y = lObjectivePos.y;
				}
			}
			else
			{
				if(lNewPos.y <= lObjectivePos.y)
				{
					lNewPos.y = lObjectivePos.y;
				}
			}
			
			lMultiplicadorNew.transform.position = lNewPos;
			yield return null;
		}

		if(lNewPos.x == lObjectivePos.x && lNewPos.y == lObjectivePos.y)
		{
			switch(aIndex)
			{
			case 2:
				mMultiplicadorObjectx2Getting = false;
				break;
			case 4:
				mMultiplicadorObjectx4Getting = false;
				break;
			case 8:
				if(mMultiplicadorObjectx8ExtraGetting)
				{
					mMultiplicadorObjectx8ExtraGetting = false;
				}
				else
				{
					mMultiplicadorObjectx8Getting = false;
				}
				break;
			default:
				break;
			}
		}

		//hay que eliminar la imagen del multiplcador.
		
		if(lMultiplicadorOld)
		{
			if(usingExtra)
			{
				lMultiplicadorNew.GetComponent<Renderer>().enabled = false;
			}
			else
			{
				lMultiplicadorOld.GetComponent<Renderer>().enabled = false;
			}
		}
	}


	/// <summary>
	/// Runs through the whole play phase, counting mMultiplicadorTime down on unpaused frames and
	/// clamping it at 0, so a -1 written by DisableMultiplicador soon becomes 0.
	/// </summary>
	IEnumerator MultiplicadorCounterAnimation()
	{
		while (true) {
			if(!mPaused)
			{
				mMultiplicadorTime -= Time.deltaTime;
			}
			if(mMultiplicadorTime < 0)
			{
				mMultiplicadorTime = 0;
			}
			
			yield return null;
		}
	}

	/// <summary>
	/// Remaining multiplier seconds as kept by the countdown: 0 once expired, and -1 after a Reset
	/// until PLAY starts.
	/// </summary>
	public float GetMultiplicadorTime()
	{
		return mMultiplicadorTime;
	}

	
	/// <summary>
	/// Keeps its own timer of unpaused seconds, so a multiplier lasts totalMultiplicatorTime of
	/// play time; at the end it returns the multiplier to 1 and hides every icon. SetMultiplicador
	/// stops and restarts it on each pickup.
	/// </summary>
	IEnumerator DisableMultiplicador()
	{
		float lTimer = 0.0f;
		mMultiplicadorTime=totalMultiplicatorTime;
		while(lTimer<totalMultiplicatorTime)
		{
			if(!mPaused)
			{
				lTimer += Time.deltaTime;
			}
			yield return null;
		}
		mMultiplicadorPuntos=1;
		mMultiplicadorObjectx2.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx4.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx8.GetComponent<Renderer>().enabled = false;
		mMultiplicadorObjectx8Extra.GetComponent<Renderer>().enabled = false;
		mMultiplicadorTime=-1.0f;
	}
}
