/*
 * Base controller for minigames, holding the score, medal thresholds and trophy objects, and
 * exposed through a static Instance set in Awake. Initialize finds managers and scene objects by
 * name. Reset prepares a round with score 0, multiplier 1, the intro state, a hidden trophy and a
 * transparent title. At the end, SpawnFinishMenu waits 2.5 s and saves a better score with its
 * medal. SpawnTrophy then starts three coroutines: TrophyAnimation fills bars through the bronze,
 * silver and gold ranges and raises flags that MakeFlash and MakeMedalFlash poll each frame to
 * play flashes. HideTrophy sets mFinishMedalAnimations, which makes those coroutines skip their
 * waits.
 */
using UnityEngine;
using System.Collections;

public class VD_MiniGameController : VD_Manager
{
	//Singleton
	public static VD_MiniGameController Instance;

	//MANAGERS
	protected VD_MenuManager menuManager;
	protected VD_HudManager mHudManager;
	protected VD_HudPuntuationMinigame  mPuntuacion;
	protected VD_ProfileManager mProfileManager;
	protected VD_GameWorldManager mGameWorldManager;
	protected VD_BrushManager mBrushManager;
	protected VD_InputManager inputManager;
	
	private VD_LogicTrophyAnimation mTrophyAnimationFlash;
    private VD_LogicTrophyAnimation mTrophyAnimationMedal;
	
	
    //Para que haga un reset después de elegir personaje
    protected bool mInit;
    protected enum TGameStates{
		INTRO,PLAY,END
	}
	protected TGameStates mGameState;
	
	//puntuation
	protected int mPuntuation;
	/// <summary>
	/// Multiplier applied by both SetPuntuation overloads; Reset sets it to 1.
	/// </summary>
	protected int mMultiplicadorPuntos;
	

	protected bool mIntro;
	protected bool mPlaying;
		
	//WIN gold, silver or bronze
	public float mGoldMedalPoints;
	/// <summary>
	/// TrophyAnimation fills the second bar over silver minus bronze points and the third over gold
	/// minus silver; for example bronze 100, silver 250 and gold 500 give ranges of 150 and 250.
	/// </summary>
	public float mSilverMedalPoints;
	public float mBronzeMedalPoints;
		
	//Name Minigame
	protected string mMinigameName;
	
	//Trophy animation
	private GameObject mAnimationTrophy;
	public Mesh AnimationBronce;
	public Mesh AnimationPlata;
	public Mesh AnimationOro;
	
	//Trophy
	private GameObject mTrophy;
	public Mesh TrophyBronce;
	public Mesh TrophyPlata;
	public Mesh TrophyOro;
	private Vector3 mInitialPosTrophyAnimation;
	private bool mMakeFlash;
	private bool mMakeFlashMedal;

	private bool isInitialized;
	
	private Vector3 mFlagMedalAnimationOriginalPosition;
	
	//Logo
	protected VD_HudElement mLogo;
	
	//HudLoading
	protected VD_HudLoading mHudLoading;
	
	//HudFlash
	protected VD_HudBackgroundTextureMinigame mHudFlash;
	
	/// <summary>
	/// While set, TrophyAnimation runs its loops without yielding or waiting, skips the medal
	/// flash, and MakeMedalFlash stops itself.
	/// </summary>
	private bool mFinishMedalAnimations;
	
	/// <summary>
	/// Reset sets it to 0; here it is only read through GetRoundCount.
	/// </summary>
	protected int mRoundCount;

	//Velocity of "llenado" of trophy
	public float mSpawnTrophyVelocity;
	
	
	void Awake()
	{
		// Each Awake overwrites Instance, so the most recently awakened controller is the one
		// others reach.
		Instance = this;
	}

	public override void Initialize()
	{
		menuManager = VD_MenuManager.Instance;
		mHudManager = VD_HudManager.Instance;
		mGameWorldManager = VD_GameWorldManager.Instance;
		// Initialize needs scene objects named "Puntuaciones", "FlagMiddle", "Trophy",
		// "FlagAnimation" and "FlagMedalAnimation" to exist.
		mPuntuacion = GameObject.Find("Puntuaciones").GetComponent<VD_HudPuntuationMinigame>();
		mProfileManager = VD_ProfileManager.Instance;
		mBrushManager = VD_BrushManager.Instance;
		inputManager = VD_InputManager.Instance;

		mAnimationTrophy = GameObject.Find("FlagMiddle");
		mTrophy = GameObject.Find("Trophy");

		// Kept so Reset and each bar of TrophyAnimation can place the bar relative to its starting
		// height.
		mInitialPosTrophyAnimation = mAnimationTrophy.transform.position;
		mTrophyAnimationFlash = GameObject.Find("FlagAnimation").GetComponent<VD_LogicTrophyAnimation>();
        mTrophyAnimationMedal = GameObject.Find("FlagMedalAnimation").GetComponent<VD_LogicTrophyAnimation>();

        mFlagMedalAnimationOriginalPosition = mTrophyAnimationMedal.transform.position;
		
		menuManager.InitializeMinigameController();
					
		isInitialized = true;
	}
	
	public bool IsInitialized()
	{
		return isInitialized;
	}
	
	public string GetMiniGameName(){
		return mMinigameName;
	}

	public virtual void Reset()
	{
		// HideTrophy also sets mFinishMedalAnimations, which this method clears again further
		// down.
		HideTrophy();

		// Stopping by name affects only coroutines started with the string overload, as
		// SpawnTrophy does.
		StopCoroutine("TrophyAnimation");
		
		//Set puntuation to 0
		mPuntuation=0;
		
		mMultiplicadorPuntos=1;
		
		mGameState = TGameStates.INTRO;	
		
		mAnimationTrophy.transform.position = mInitialPosTrophyAnimation;

		mIntro=true;
		mPlaying=true;
		mMakeFlash = false;
		mMakeFlashMedal = false;
		
		// The score HUD is swapped for the title at alpha 0 so AppearLogo can fade it in.
		mHudManager.RemoveHudElement("Puntuaciones");
		mHudManager.AddHudElement("MinigameTitle");
		mLogo = mHudManager.GetHudElement("MinigameTitle");
		Color lColor = mLogo.GetComponent<Renderer>().material.color;
		lColor.a = 0;
		mLogo.GetComponent<Renderer>().material.color = lColor;
		
		mFinishMedalAnimations = false;

		mRoundCount = 0;
		
		mInit = false;
		
	}
	
	/// <summary>
	/// Inputs
	/// </summary>
	public virtual void ProcessKeyboardInput()
	{
	
	}
	
	public virtual void ProcessMouseInput()
	{
	
	}
	
	public override bool IsMinigameController()
	{
		return true;
	}
	
	public void FinishMinigame()
	{
		mPlaying = false;
	}
	
	public void SetPuntuationWithoutMultiplier(int aAmount)
	{
		mPuntuation += aAmount;
		mPuntuacion.UpdateText();
	}

	
	public void SetPuntuation()
	{
		mPuntuation += mMultiplicadorPuntos;
		mPuntuacion.UpdateText();
	}
	
	public void SetPuntuation(int aAmount)
	{
		// For example, an amount of 10 with multiplier 3 adds 30.
		mPuntuation += aAmount*mMultiplicadorPuntos;
		mPuntuacion.UpdateText();
	}

	public void SetPenalization(int aAmount)
	{
		// Penalties apply only until FinishMinigame, and the score clamps at 0; for example 300
		// minus 500 leaves 0.
		if (mPlaying) {
						if (mPuntuation - aAmount < 0) {
								mPuntuation = 0;
						} else {
								mPuntuation -= aAmount;
						}
						mPuntuacion.UpdateText ();
				}
	}

	public void ForcePuntuation(int aPoints)
	{
		mPuntuation = aPoints;
		mPuntuacion.UpdateText();	
	}
	
	public float GetPuntuation()
	{
		return mPuntuation;
	}

	
	protected virtual void FinishMenuStart()
	{
		
	}
	
	protected IEnumerator SpawnFinishMenu() {

		//Esto retrasa el pintarse el marcador de score
		yield return new WaitForSeconds(2.5f);
		FinishMenuStart();

			
		// Only a strictly higher score is saved, so an equal score keeps the stored medal;
		// thresholds are checked from gold down, with "A" below bronze.
		if(mPuntuation > mProfileManager.GetMinigamePoints(mMinigameName))
		{
			mProfileManager.SetMinigamePoints(mMinigameName, mPuntuation);
			if (mPuntuation >= mGoldMedalPoints)
				mProfileManager.SetMinigameTrophy (mMinigameName, "oro");
			else if (mPuntuation >= mSilverMedalPoints)
				mProfileManager.SetMinigameTrophy (mMinigameName, "plata");
			else if (mPuntuation >= mBronzeMedalPoints)
				mProfileManager.SetMinigameTrophy (mMinigameName, "bronce");
			else mProfileManager.SetMinigameTrophy (mMinigameName, "A");
			
			mProfileManager.SaveGame();
		}

		// The trophy animation runs whether or not a record was set.
		SpawnTrophy();
		
		menuManager.SetGameState(GameState.MinigameFinish);
	}
	
	public void SpawnTrophy()
	{
		StartCoroutine("MakeFlash");
		StartCoroutine("MakeMedalFlash");
		StartCoroutine("TrophyAnimation");
	}
	
	/// <summary>
	/// Runs every frame until TrophyAnimation stops it by name: each mMakeFlash request triggers
	/// one flash and sound, and every frame advances the flash object's state machine.
	/// </summary>
	protected IEnumerator MakeFlash()
	{
		
		while(true){

			if(mMakeFlash)
			{
				mTrophyAnimationFlash.Flash();
				mMakeFlash = false;
				mGameWorldManager.PlayFx("Flower_grab2",gameObject);
			}
			
			mTrophyAnimationFlash.UpdateOutside();
			yield return null;
		
		}
	}
	
	protected IEnumerator MakeMedalFlash()
	{
		mTrophyAnimationMedal.transform.position = mFlagMedalAnimationOriginalPosition;
		
		while(true){
			
			if(mMakeFlashMedal)
			{
				mTrophyAnimationMedal.Flash();
				// Schedules this coroutine to stop 3 s after the medal flash starts.
				StartCoroutine(StopMedalFlash(3));
				mGameWorldManager.PlayFx("Thunder",gameObject);
				mMakeFlashMedal = false;
			}
			
			// Once set, a zero-delay stop is started each frame until this coroutine is halted.
			if (mFinishMedalAnimations) 
				StartCoroutine(StopMedalFlash(0));
			else
				mTrophyAnimationMedal.UpdateOutside();
			
			yield return null;
			
		}
	}
	
	protected IEnumerator StopMedalFlash(float aTime)
	{
		
		
		yield return new WaitForSeconds(aTime);

		StopCoroutine("MakeMedalFlash");
	}
		 
	/// <summary>
	/// Each bar's height scale is its progress divided by its range, raised 42.5 units at full
	/// scale. For example bronze 100, score 60 and mSpawnTrophyVelocity 50: after about 1.2 s the
	/// progress passes 60, is clamped there and ends, giving scale 0.6 and a rise of 25.5. A filled
	/// bar triggers a flash, waits 1 s, swaps meshes and marks that a trophy was earned.
	/// </summary>
	protected IEnumerator TrophyAnimation()
	{
		GameObject lLevelMesh = mAnimationTrophy;	
			
		lLevelMesh.GetComponent<MeshFilter>().mesh = AnimationBronce;
		Vector3 lScale = lLevelMesh.transform.localScale;
		
		lScale.y = 0;
		lLevelMesh.transform.localScale = lScale;
		
		lLevelMesh.GetComponent<Renderer>().enabled = true;

		float lPuntuacionRangoB = mSilverMedalPoints - mBronzeMedalPoints;
		float lPuntuacionRangoC = mGoldMedalPoints - mSilverMedalPoints;
		float lPuntuacionActual = 0;
		bool lFinish = false;
		bool lTrophy = false;
		bool lAnimation = false;
		Vector3 lCurrentPos = mAnimationTrophy.transform.position;
		
		while(!lFinish){
			
			
			//Hacemos que crezca el trofeo
			if (lPuntuacionActual < mBronzeMedalPoints) {
				lPuntuacionActual += mSpawnTrophyVelocity * Time.deltaTime;
			}
			
			//Tope
			if (lPuntuacionActual > mPuntuation) {
				lPuntuacionActual = mPuntuation;
				lFinish = true;
			}
			
			//BRONZE
			if (lPuntuacionActual >= mBronzeMedalPoints) {
				lPuntuacionActual = mBronzeMedalPoints;
				lAnimation = true;
			}				
			
			//devuelve un punuacionActual entre 0 y 1 pudiendo ser 1 como max
			//El return es 0 si punutaciondebronce es 0
			if (mBronzeMedalPoints == 0){
				lScale.y = 0;
			}else{
				lScale.y = lPuntuacionActual / mBronzeMedalPoints;
			}
				
			lLevelMesh.transform.localScale = lScale;
			lCurrentPos.y = mInitialPosTrophyAnimation.y + 42.5f*lScale.y;
			
			
			mAnimationTrophy.transform.position = lCurrentPos;
			
			//We note if we finish the bar
			if (lAnimation) {
				if (!mFinishMedalAnimations) {
					mMakeFlash = true;
					// MakeFlash picks up this request on its next frame.
					yield return new WaitForSeconds(1.0f);		
				}
				lLevelMesh.GetComponent<MeshFilter>().mesh = AnimationPlata;
				mTrophy.GetComponent<MeshFilter>().mesh = TrophyBronce;
				lTrophy = true;
				lFinish = true;
			}
			
			
			// Without this yield the loop repeats within one frame, adding the same deltaTime step
			// each pass until the bar ends.
			if(!mFinishMedalAnimations)
				yield return null;
		}
			

		
		//SILVER
		if (mPuntuation >= mBronzeMedalPoints) {
			float lPuntuation = 0;
			lFinish = false;
			lAnimation = false;
			lScale.y = 0;
			mAnimationTrophy.transform.localScale = lScale;
			while(!lFinish){
							
				//Hacemos que crezca el trofeo
				if (lPuntuation < lPuntuacionRangoB) {
					lPuntuacionActual += mSpawnTrophyVelocity * Time.deltaTime;
					lPuntuation += mSpawnTrophyVelocity * Time.deltaTime;
				}
				
				//Tope
				if (lPuntuacionActual > mPuntuation) {
					lPuntuacionActual = mPuntuation;
					lFinish = true;
				}
				
				//SILVER
				if (lPuntuation >= lPuntuacionRangoB) {
					lPuntuation = lPuntuacionRangoB;
					lAnimation = true;
				}				
				//devuelve un punuacionActual entre 0 y 1 pudiendo ser 1 como max
				//El return es 0 si puntuacionSilver es 0
				if (lPuntuacionRangoB == 0){
					lScale.y = 0;
				}else{
					lScale.y = lPuntuation / lPuntuacionRangoB;
				}
					
				lLevelMesh.transform.localScale = lScale;
				lCurrentPos.y = mInitialPosTrophyAnimation.y + 42.5f*lScale.y;
				
				mAnimationTrophy.transform.position = lCurrentPos;
				
				//Comprobamos si ha terminado la barra
				if (lAnimation) {
						if (!mFinishMedalAnimations) {
							mMakeFlash = true;
							yield return new WaitForSeconds (1.0f);
						}
					lLevelMesh.GetComponent<MeshFilter> ().mesh = AnimationOro;
					mTrophy.GetComponent<MeshFilter> ().mesh = TrophyPlata;
					lTrophy = true;
					lFinish = true;
				}
				
                if(!mFinishMedalAnimations)
				    yield return null;
			}
			
			//SILVER
			if (mPuntuation >= mSilverMedalPoints) {
				
				lPuntuation = 0;
				lFinish = false;
				lAnimation = false;
				lScale.y = 0;
				mAnimationTrophy.transform.localScale = lScale;
				while(!lFinish){
					
					
					//Hacemos que crezca el trofeo
					if (lPuntuation < lPuntuacionRangoC) {
						lPuntuacionActual += mSpawnTrophyVelocity * Time.deltaTime;
						lPuntuation += mSpawnTrophyVelocity * Time.deltaTime;
					}
					
					//Tope
					if (lPuntuacionActual > mPuntuation) {
						lPuntuacionActual = mPuntuation;
						lFinish = true;
					}
					
					//GOLDEN
					if (lPuntuation >= lPuntuacionRangoC) {
						lPuntuation = lPuntuacionRangoC;
						lAnimation = true;
					}				
					//devuelve un punuacionActual entre 0 y 1 pudiendo ser 1 como max
					//El return es 0 si puntuacionOro es 0
					if (lPuntuacionRangoC == 0){
						lScale.y = 0;
					}else{
						lScale.y = lPuntuation / lPuntuacionRangoC;
					}
					
					lLevelMesh.transform.localScale = lScale;				
					lCurrentPos.y = mInitialPosTrophyAnimation.y + 42.5f*lScale.y;
					mAnimationTrophy.transform.position = lCurrentPos;
					
					//Comprobamos si ha terminado la barra
					if (lAnimation) {
						if (!mFinishMedalAnimations) {
							mMakeFlash = true;
							yield return new WaitForSeconds (1.0f);
						}
						mTrophy.GetComponent<MeshFilter> ().mesh = TrophyOro;
						lTrophy = true;
						lFinish = true;
					}
					
					if(!mFinishMedalAnimations)
					    yield return null;
				}
			}
			
			}
			
			
			//Solo activamos la estrella si hemos llegado a meta (caso de querer salir no se muestra el trofeo)
			if(!mFinishMedalAnimations && lTrophy)
			{
							
				mMakeFlashMedal = true;
				mTrophy.GetComponent<Renderer>().enabled = true;
			
			}
		
		StopCoroutine("MakeFlash");
		yield return null;
	}
	
	/// <summary>
	/// Acts only while mFinishMedalAnimations is set, showing the bar and trophy with whatever
	/// meshes they hold.
	/// </summary>
	public void ShowTrophy(){
		if(mFinishMedalAnimations)
		{
			mAnimationTrophy.GetComponent<Renderer>().enabled = true;
			mTrophy.GetComponent<Renderer>().enabled = true;
		}

	}

	/// <summary>
	/// Besides hiding, this makes any running TrophyAnimation finish without waits and without
	/// showing the trophy at the end.
	/// </summary>
	public void HideTrophy()
	{
		mTrophyAnimationMedal.CancelFlash();
		mTrophyAnimationFlash.CancelFlash();
		
		mFinishMedalAnimations = true;
		
		mAnimationTrophy.GetComponent<Renderer>().enabled = false;
		mTrophy.GetComponent<Renderer>().enabled = false;

	}
	

	
	public void SpawnFinish()
	{
		// Runs only after FinishMinigame has cleared mPlaying.
		if(!mPlaying)
		{
			mBrushManager.ChangeMouseVisible(true);
			mHudManager.RemoveHudElement("Puntuaciones");
			//Check if is new record
			if(mPuntuation > mProfileManager.GetMinigamePoints(mMinigameName) && (mPuntuation >= mGoldMedalPoints || mPuntuation >= mSilverMedalPoints || mPuntuation >= mBronzeMedalPoints))
			{
				mHudManager.AddHudElement("NewRecordLabel");
			}
			else if(mPuntuation > mProfileManager.GetMinigamePoints(mMinigameName))
			{
				mHudManager.AddHudElement("NewRecordLabel");
			}
		}
	}
	
	
	
	
	
	//********* Logo appear******** 
	protected void AppearLogo()
	{
		Color lColor = mLogo.GetComponent<Renderer>().material.color;
		
		// One fade step per call, adding 0.3 alpha per second; called each frame from 0, it is
		// fully opaque after about 3.3 s.
		if(lColor.a < 1.0f)
		{
			lColor.a += 0.3f * Time.deltaTime;
			mLogo.GetComponent<Renderer>().material.color = lColor;
			
		}
	}
	
	//********* Logo disappear******** 
	protected IEnumerator DisappearLogo()
	{
		Color lColor = mLogo.GetComponent<Renderer>().material.color;
		
		// Fades at the same rate and removes the title only once alpha reaches 0.
		while(lColor.a > 0.0f)
		{
			lColor.a -= 0.3f * Time.deltaTime;
			mLogo.GetComponent<Renderer>().material.color = lColor;
			yield return null;
		}
		
		mHudManager.RemoveHudElement("MinigameTitle");
	}
	
	//Se elimina el hudloading con delay
	protected IEnumerator HideHudLoading(float aTime)
	{
		yield return new WaitForSeconds(aTime);
		
		mHudLoading.Hide();
	}
	
	//Se elimina el hudflash con delay
	protected IEnumerator HideHudFlash(float aTime)
	{
		yield return new WaitForSeconds(aTime);
		
		mHudFlash.Hide();
	}

	public int GetRoundCount()
	{
		return mRoundCount;
	}

	/// <summary>
	/// Removes the score and title HUD elements; subclasses can override it to add their own
	/// cleanup.
	/// </summary>
	public virtual void EndLevel()
	{
		mHudManager.RemoveHudElement("Puntuaciones");
		mHudManager.RemoveHudElement("MinigameTitle");

	}
	
}
