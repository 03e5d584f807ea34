/*
 * Scrolls the side-view world of a runner minigame: each frame it moves ground screens, parallax
 * clouds and mountains, and pooled boxes, spikes and coins to the left by velocity times frame
 * time, while the player object is only read as a reference point. Ground screens form a ring, and
 * each one that falls behind the player is moved to sit after the current last screen. Obstacles
 * come from fixed pools, where an enabled renderer marks an item as in use. Each time 1300 units
 * have scrolled, an eight-slot pattern is chosen by difficulty and round and placed from x 500
 * onward. Initialize and InitializeValues must both run before Reset, since Reset reads the pools
 * and the coin frequency.
 */
using UnityEngine;
using System.Collections.Generic;


public class VD_MiniGameCrawLaggarScreensManager : VD_Logic
{
	//********************** Clases ***********************/
	private VD_GameWorldManager mGameWorldManager;
	/// <summary>
	/// Receives the per-frame score from UpdateScreenManager.
	/// </summary>
	private VD_MiniGameCrawlaggarLogic mGameLogic;
	/// <summary>
	/// Scroll speed in units per second; each frame moves everything left by mVelocity *
	/// Time.deltaTime.
	/// </summary>
	private float mVelocity;
	private float mTimer;
	/// <summary>
	/// Only this object's x is used to decide when things are behind, and its z to pick the
	/// parallax factor.
	/// </summary>
	private GameObject mPlayer;
	/// <summary>
	/// Height of the last terrain at start; every terrain that scrolls is put at this y.
	/// </summary>
	private float mAlturaTerrain;
	/// <summary>
	/// Index of the screen that is currently furthest right; a recycled screen is placed 480 units
	/// after it.
	/// </summary>
	private int mLastIndex;
	//********************** Tipos Enumerados *************/

	//********************** Constantes *******************/

	//********************** Fields ***********************/
	private float mCurrentTimerRespawnMovingObject;
	private float mTimerRespawnMovingObject;
	/// <summary>
	/// Every CoinSequenceFrequency-th round picks a coin pattern; with 0 the int modulo in
	/// GenerateCombination throws DivideByZeroException.
	/// </summary>
	private int  CoinSequenceFrequency;

	private TDifficulty mCurrentDifficulty;
	/// <summary>
	/// Advances only on frames where obstacles scroll but no pattern is spawned, and is checked
	/// only when a pattern spawns.
	/// </summary>
	private float mCurrentTimerDifficulty;
	private float mTimerChangeDifficulty;

	/// <summary>
	/// Prefabs, each cloned 15 times into hidden pools by Initialize.
	/// </summary>
	public GameObject mBox;
	public GameObject mSpikes;
	public GameObject mCoins;

	/// <summary>
	/// Pool lists are parallel: index i in mBoxesList matches index i in mBoxesSolidMovable and
	/// mBoxesLogic, and the same holds for spikes and coins.
	/// </summary>
	private List<GameObject> mBoxesList;
	private List<VD_PhysicsSolidMovable> mBoxesSolidMovable;
	private List<VD_LogicBoxCrawlaggar> mBoxesLogic;
	private List<GameObject> mSpikesList;
	private List<VD_PhysicsTrigger> mSpikesPhysics;
	private List<GameObject> mCoinsList;
	private List<VD_PhysicsTrigger> mCoinsPhysics;

	/// <summary>
	/// Pattern slots are placed from these points, each slot 100 units further right. Bottom and
	/// top differ only in y (-57 and 35), and spikes sit lower at y -67.
	/// </summary>
	private Vector3 mPositionRespawnBoxBottom = new Vector3(500.0f, -57.0f, -6.5f);
	private Vector3 mPositionRespawnBoxTop = new Vector3(500.0f, 35.0f, -6.5f);
	private Vector3 mPositionRespawnSpikes = new Vector3(500.0f, -67.0f, -6.5f);

	//Para las pantallas del suelo.
	private const float mWidthTerrain = 480.0f;

	/// <summary>
	/// Pairs a screen with the terrain at the same child index, so that both move together.
	/// </summary>
	private struct TScreenInfo
	{
		public Transform mScreen;
		public Transform mTerrain;

		public TScreenInfo(Transform aScreen, Transform aTerrain)
		{
			mScreen = aScreen;
			mTerrain = aTerrain;
		}
	};
	
	/// <summary>
	/// Start positions by screen index, used by Reset to undo the scrolling.
	/// </summary>
	private List<TScreenInfo> mScreensList;
	private List<Vector3> mScreensListInitialPosition;
	private List<Vector3> mScreensListTerrainInitialPosition;
	//Para las nubes
	private List<GameObject> mNubes;
	/// <summary>
	/// Start positions matching mNubes by index.
	/// </summary>
	private List<Vector3> mNubesInitialPosition;
	//Para las montañas
	private List<GameObject> mMountains;
	/// <summary>
	/// Start positions matching mMountains by index.
	/// </summary>
	private List<Vector3> mMountainsInitialPosition;

	/// <summary>
	/// Set from outside through SetSpawnObstacles; while false, obstacles neither move nor spawn.
	/// </summary>
	private bool mSpawnObstacles;
	/// <summary>
	/// Counts calls to GenerateCombination since Reset, so that coin patterns come on a fixed
	/// period.
	/// </summary>
	private int mRound;
	//Sequence info

	private enum TItemSequences
	{
		/// <summary>
		/// Slot codes as the spawn loop in UpdateObstacles handles them: BD puts a box at the
		/// bottom, BU a box at the top, S a spike, SB a top box and a spike, CD a coin at the
		/// bottom, CU a coin at the top, SC a spike and a top coin, and X leaves the slot empty.
		/// </summary>
		BD,
		BU,
		S,
		SB,
		CU,
		CD,
		SC,
		X
	};
	//Cada vez que queramos añadir una secuencia habrá que alterar estos valores y añadir más cuando toquen.
	private const float mDistanceGenerateSequence = 1300.0f;

	/// <summary>
	/// Patterns used on coin rounds. Every table holds lists of eight slots, so a pattern spans x
	/// offsets 0 to 700.
	/// </summary>
	private List<List<TItemSequences>> mCoinSequences = new List<List<TItemSequences>>
	{
		new List<TItemSequences>
		{
			TItemSequences.SC,
			TItemSequences.X,
			TItemSequences.SC,
			TItemSequences.X,
			TItemSequences.SC,
			TItemSequences.X,
			TItemSequences.SC,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.X,
			TItemSequences.SC,
			TItemSequences.CD,
			TItemSequences.CD,
			TItemSequences.SC,
			TItemSequences.CD,
			TItemSequences.CU,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.CU,
			TItemSequences.CD,
			TItemSequences.CU,
			TItemSequences.CD,
			TItemSequences.CU,
			TItemSequences.CD,
			TItemSequences.CU,
			TItemSequences.CD
		},
		new List<TItemSequences>
		{
			TItemSequences.CU,
			TItemSequences.CU,
			TItemSequences.CD,
			TItemSequences.CD,
			TItemSequences.CU,
			TItemSequences.CU,
			TItemSequences.CD,
			TItemSequences.CD
		},
		new List<TItemSequences>
		{
			TItemSequences.CD,
			TItemSequences.BU,
			TItemSequences.CD,
			TItemSequences.BU,
			TItemSequences.CD,
			TItemSequences.BU,
			TItemSequences.CD,
			TItemSequences.BU
		},
		new List<TItemSequences>
		{
			TItemSequences.CD,
			TItemSequences.BD,
			TItemSequences.CD,
			TItemSequences.X,
			TItemSequences.X,
			TItemSequences.S,
			TItemSequences.CU,
			TItemSequences.BD
		},
		new List<TItemSequences>
		{
			TItemSequences.CU,
			TItemSequences.X,
			TItemSequences.CU,
			TItemSequences.X,
			TItemSequences.S,
			TItemSequences.CD,
			TItemSequences.X,
			TItemSequences.S
		},
		new List<TItemSequences>
		{
			TItemSequences.CU,
			TItemSequences.X,
			TItemSequences.CD,
			TItemSequences.X,
			TItemSequences.CU,
			TItemSequences.CU,
			TItemSequences.X,
			TItemSequences.S
		}
	};

	/// <summary>
	/// Patterns for PIECE_OF_CAKE, also used in 80% of the NORMAL picks.
	/// </summary>
	private List<List<TItemSequences>> mNormalSequences = new List<List<TItemSequences>>
	{
		new List<TItemSequences>
		{ 
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.BU,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.BD,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.X,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.X,
		},
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.X,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.S,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BD
		},
		new List<TItemSequences>
		{
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.BU
		},
		new List<TItemSequences>
		{
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.BD
		},
		new List<TItemSequences>
		{
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.BD
		}

	};

	/// <summary>
	/// Patterns used in 20% of the NORMAL picks, 80% of the HARDCORE picks and 34% of the
	/// PROFESSIONAL picks.
	/// </summary>
	private List<List<TItemSequences>> mHardSequences = new List<List<TItemSequences>>
	{
		new List<TItemSequences>
		{
			TItemSequences.X,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.X,
			TItemSequences.BU,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.X,
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.X
		},
		new List<TItemSequences>
		{
			TItemSequences.X,
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.X,
			TItemSequences.S,
			TItemSequences.SB
		}
	};

	/// <summary>
	/// Patterns used in 20% of the HARDCORE picks and 66% of the PROFESSIONAL picks.
	/// </summary>
	private List<List<TItemSequences>> mProfesionalSequences = new List<List<TItemSequences>>
	{
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.S,
			TItemSequences.X,
			TItemSequences.SB,
			TItemSequences.BD,
			TItemSequences.BU
		},
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.S,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.S
		},
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.SB
		},
		new List<TItemSequences>
		{
			TItemSequences.S,
			TItemSequences.BU,
			TItemSequences.S,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.SB
		},
		new List<TItemSequences>
		{
			TItemSequences.BD,
			TItemSequences.BD,
			TItemSequences.S,
			TItemSequences.BD,
			TItemSequences.S,
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.S
		},
		new List<TItemSequences>
		{
			TItemSequences.BD,
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.S,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.S
		},
		new List<TItemSequences>
		{
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.S,
			TItemSequences.SB,
			TItemSequences.X,
			TItemSequences.BD,
			TItemSequences.SB
		},
		new List<TItemSequences>
		{
			TItemSequences.BU,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.SB,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.BU,
			TItemSequences.SB
		}

	};

	//Sequence use
	private List<TItemSequences> mCurrentSequence;
	/// <summary>
	/// Distance scrolled since the last pattern was spawned; at 1300 the next one spawns. For
	/// example, at a velocity of 260 a pattern appears every 5 seconds.
	/// </summary>
	private float mDistanceSequencebegin;

	//********************* MÃ©todos **********************/
	public override void Initialize()
	{
		// Base setup runs first; the pools and screen lists built here are then required by Reset.
		base.Initialize();
		mPlayer = GameObject.Find("CrawlaggarMinigame");
		mGameLogic = FindObjectOfType(typeof(VD_MiniGameCrawlaggarLogic)) as VD_MiniGameCrawlaggarLogic;
		mBoxesList = new List<GameObject>();
		mBoxesSolidMovable = new List<VD_PhysicsSolidMovable>();
		mBoxesLogic = new List<VD_LogicBoxCrawlaggar>();
		mSpikesList = new List<GameObject>();
		mSpikesPhysics = new List<VD_PhysicsTrigger>();
		mCoinsList = new List<GameObject>();
		mCoinsPhysics = new List<VD_PhysicsTrigger>();
		mGameWorldManager = VD_GameWorldManager.Instance;
		// Pool clones start hidden at x -500. Hidden means free for the spawn loop in
		// UpdateObstacles, so the renderer flag must stay in step with use.
		for (int i = 0; i < 15; ++i)
		{
			GameObject aux = mGameWorldManager.CreateGameObject(mBox, new Vector3(-500.0f, -67.0f, -6.5f), Quaternion.identity);
			aux.GetComponent<Renderer>().enabled = false;
			mBoxesList.Add(aux);
			mBoxesSolidMovable.Add(aux.GetComponent<VD_PhysicsSolidMovable>());
			mBoxesLogic.Add(aux.GetComponent<VD_LogicBoxCrawlaggar>());
		}

		for (int i = 0; i < 15; ++i)
		{
			GameObject aux = mGameWorldManager.CreateGameObject(mSpikes, new Vector3(-500.0f, -67.0f, -6.5f), Quaternion.identity);
			aux.GetComponent<Renderer>().enabled = false;
			mSpikesList.Add(aux);
			mSpikesPhysics.Add(aux.GetComponent<VD_PhysicsTrigger>());
		}

		for (int i = 0; i < 15; ++i)
		{
			GameObject aux = mGameWorldManager.CreateGameObject(mCoins, new Vector3(-500.0f, -67.0f, -6.5f), Quaternion.identity);
			aux.GetComponent<Renderer>().enabled = false;
			mCoinsList.Add(aux);
			mCoinsPhysics.Add(aux.GetComponent<VD_PhysicsTrigger>());
		}
		
		//Carga de las pantallas
		
		mScreensList = new List<TScreenInfo>();
		mScreensListInitialPosition = new List<Vector3>();
		mScreensListTerrainInitialPosition = new List<Vector3>();

		List<Transform> aScreensList = new List<Transform>();
		// Enumerating a Transform yields its children in sibling order, so screens and terrains
		// pair by their place in the hierarchy.
		foreach (Transform t in GameObject.Find("Screens").transform)
		{
			aScreensList.Add(t);
		}
		List<Transform> aScreensWithTerrainList = new List<Transform>();
		foreach (Transform t in GameObject.Find("ScreenWithTerrain").transform)
		{
			aScreensWithTerrainList.Add(t);
		}
		// If the counts differ, mScreensList stays empty and the screens never scroll.
		if (aScreensList.Count == aScreensWithTerrainList.Count)
		{
			for (int i = 0; i < aScreensList.Count; ++i)
			{
				mScreensList.Add(new TScreenInfo(aScreensList[i], aScreensWithTerrainList[i]));
			}
			for (int i = 0; i < mScreensList.Count; ++i)
			{
				Vector3 position = mScreensList[i].mScreen.transform.position;
				// Shifts each screen 480 units per index, minus 20. For example, children that all
				// start at x 0 end at -20, 460 and 940.
				position.x += (mWidthTerrain * i) - 20.0f;//Fix ugly manual (un poco de margen con el jugador)
				mScreensList[i].mScreen.transform.position = position;
				mScreensListInitialPosition.Add(position);
				// The terrain takes the screen's x and z but keeps its own height.
				position.y = mScreensList[i].mTerrain.transform.position.y;
				mScreensList[i].mTerrain.transform.position = position;
				mScreensListTerrainInitialPosition.Add(position);

			}

			// Screens are laid out left to right by index, which is the ring order UpdateScreens
			// relies on when it advances mLastIndex.
			mAlturaTerrain = mScreensList[mScreensList.Count - 1].mTerrain.transform.position.y;
			mLastIndex = mScreensList.Count - 1;
		}
		else
		{
			Debug.Log("[ MiniGame Crawlaggar ] : ERROR, no hay el mismo número de screens que de terrenos");
		}

		mNubes = new List<GameObject>();
		mNubesInitialPosition = new List<Vector3>();
		// Clouds and mountains are found by tag, in whatever order FindGameObjectsWithTag returns
		// them. Their start positions are kept by matching index.
		GameObject[] auxBueno = GameObject.FindGameObjectsWithTag("MinigameCrawlaggarNube");
		for (int i = 0; i < auxBueno.Length; i++)
		{
			mNubes.Add(auxBueno[i]);
			mNubesInitialPosition.Add(auxBueno[i].transform.position);
		}

		mMountains = new List<GameObject>();
		mMountainsInitialPosition = new List<Vector3>();
		auxBueno = GameObject.FindGameObjectsWithTag("MinigameCrawlaggarMountain");
		for (int i = 0; i < auxBueno.Length; i++)
		{
			mMountains.Add(auxBueno[i]);
			mMountainsInitialPosition.Add(auxBueno[i].transform.position);
		}


	}

	public void InitializeValues(float aVelocity, float aTimerChangeDifficulty, int aCoinSequenceFrequency)
	{
		mVelocity = aVelocity;
		mTimerChangeDifficulty = aTimerChangeDifficulty;
		// Read in GenerateCombination, which Reset calls, so this must be set before Reset.
		CoinSequenceFrequency = aCoinSequenceFrequency;
	}

	public override void Reset()
	{
		base.Reset();
		mSpawnObstacles = false;
		mTimer = 0.0f;
		mCurrentTimerRespawnMovingObject = 0.0f;
		// Clouds and mountains can respawn only after at least 3 seconds have passed since the
		// last one came back.
		mTimerRespawnMovingObject = 3.0f;

		mCurrentTimerDifficulty = 0.0f;
		mCurrentDifficulty = TDifficulty.PIECE_OF_CAKE;

		mCurrentSequence = null;
		mDistanceSequencebegin = 0.0f;
		// Puts back the positions from Initialize so that the ring order and mLastIndex agree
		// again.
		for (int i = 0; i < mScreensList.Count; ++i)
		{
			mScreensList[i].mScreen.transform.position = mScreensListInitialPosition[i];
			mScreensList[i].mTerrain.transform.position = mScreensListTerrainInitialPosition[i];
		}

		mLastIndex = mScreensList.Count - 1;

		for (int i = 0; i < mNubes.Count; i++)
		{
			mNubes[i].transform.position = mNubesInitialPosition[i];
		}
		
		for (int i = 0; i < mMountains.Count; i++)
		{
			mMountains[i].transform.position = mMountainsInitialPosition[i];
		}

		// Pooled objects are parked at the bottom spawn point and hidden, so the whole pool is
		// free.
		for (int i = 0; i < mBoxesList.Count; ++i)
		{
			mGameWorldManager.RecycleGameObject(mBoxesList[i], mPositionRespawnBoxBottom, Quaternion.identity);
			mBoxesSolidMovable[i].MoveToPosition(mPositionRespawnBoxBottom);
			mBoxesList[i].GetComponent<Renderer>().enabled = false;
		}

		for (int i = 0; i < mSpikesList.Count; ++i)
		{
			// Spikes are spawned turned 180 degrees about Y, in both the reset and the spawn loop.
			mGameWorldManager.RecycleGameObject(mSpikesList[i], mPositionRespawnBoxBottom, Quaternion.Euler(0.0f, 180.0f, 0.0f));
			mSpikesList[i].GetComponent<VD_PhysicsTrigger>().Disable();
			mSpikesList[i].GetComponent<VD_PhysicsTrigger>().MoveToPosition(mPositionRespawnBoxBottom);
			mSpikesList[i].GetComponent<Renderer>().enabled = false;
		}

		for (int i = 0; i < mCoinsList.Count; ++i)
		{
			mGameWorldManager.RecycleGameObject(mCoinsList[i], mPositionRespawnBoxBottom, Quaternion.identity);
			mCoinsList[i].GetComponent<VD_PhysicsTrigger>().Disable();
			mCoinsList[i].GetComponent<VD_PhysicsTrigger>().MoveToPosition(mPositionRespawnBoxBottom);
			mCoinsList[i].GetComponent<Renderer>().enabled = false;
		}

		mRound = 0;
		// This advances mRound to 1. UpdateObstacles calls GenerateCombination again before it
		// places anything, so the first spawned pattern is chosen in round 2.
		GenerateCombination();
	}

	public void UpdateScreenManager()
	{
		float aTimeSinceLastFrame = Time.deltaTime;
		// Frame time feeds both the shared respawn timer and the displacement below.
		mTimer += aTimeSinceLastFrame;
		mCurrentTimerRespawnMovingObject += aTimeSinceLastFrame;
		float aDesplazamiento = mVelocity * aTimeSinceLastFrame;

		// Background runs before the screens and obstacles. All three use the same displacement,
		// so they stay in step.
		UpdateBackgroundObjects(aDesplazamiento);

		UpdateScreens(aDesplazamiento);

		if (mSpawnObstacles)
		{
			UpdateObstacles(aDesplazamiento);
		}

		// The cast drops the fraction. For example, 100 units per second over 0.016 seconds gives
		// 1.6 and adds 1 point.
		mGameLogic.SetPuntuationWithoutMultiplier((int)aDesplazamiento);

	}

	private void UpdateScreens(float aDesplazamiento)
	{
		for (int i = 0; i < mScreensList.Count; ++i)
		{
			bool moveScreen = true;
			// A screen is behind once its terrain's right edge, x + 480, is left of the player.
			if (mScreensList[i].mTerrain.transform.position.x + mWidthTerrain < mPlayer.transform.position.x)
			{
				// Places the screen 480 units after the current last screen. For example, with
				// three screens at -20, 460 and 940 and mLastIndex 2, screen 0 goes to 1420 and
				// mLastIndex becomes 0.
				mScreensList[i].mScreen.transform.position = new Vector3(mWidthTerrain, 0.0f, 0.0f) + mScreensList[mLastIndex].mScreen.transform.position;
				mScreensList[i].mTerrain.transform.position = new Vector3(mWidthTerrain, 0.0f, 0.0f) + mScreensList[mLastIndex].mTerrain.transform.position;
				// If i is above mLastIndex, the last screen already scrolled this frame, so the
				// recycled one is already in line and must not move again. Below it, the last
				// screen still has to scroll, so the recycled one scrolls too.
				if (i > mLastIndex) moveScreen = false;
				mLastIndex++;
				// Advancing by one assumes the recycled screen comes right after the old last one
				// in the ring. The left-to-right layout by index keeps this true.
				mLastIndex = mLastIndex % mScreensList.Count;
			}
			if (moveScreen)
			{
				Vector3 position = mScreensList[i].mScreen.transform.position;
				position.x -= aDesplazamiento;
				mScreensList[i].mScreen.transform.position = position;
				// The terrain follows the screen's x and z but keeps the fixed height
				// mAlturaTerrain.
				position.y = mAlturaTerrain;
				mScreensList[i].mTerrain.transform.position = position;
			}
		}
	}

	private void UpdateBackgroundObjects(float aDesplazamiento)
	{
		//Actualizar las nubes. Las que salgan enteras del juego se desactivan (no se hace un recycle porque es mÃ¡s que coste eficiente asÃ­ y deberÃ­a durar todo el juego con poco). Luego cada tiempo se tomarÃ¡ la posiciÃ³n de la que estÃ© desactivada y se moverÃ¡ a la derecha. Se activarÃ¡ y seguirÃ¡ su movimiento.
		for (int i = 0; i < mNubes.Count; i++)
		{
			// A disabled renderer marks a cloud that went out behind the player and is waiting to
			// come back.
			if (mNubes[i].GetComponent<Renderer>().enabled)
			{
				Vector3 position = mNubes[i].transform.position;
				Vector3 size = mNubes[i].GetComponent<Renderer>().bounds.size;
				// Uses the pivot x plus the bounds width as the right edge; once that is left of
				// the player, the cloud is hidden.
				if (position.x + size.x < mPlayer.transform.position.x)
				{
					mNubes[i].GetComponent<Renderer>().enabled = false;
				}
				else
				{
					float z = 0.0f;
					// Gives parallax: objects with a greater z than the player move at half the
					// scroll speed, and the others at 1.5 times.
					if (position.z > mPlayer.transform.position.z)
					{
						z = 0.5f;
					} else {
						z = 1.5f;
					}
					position.x -= aDesplazamiento * z;
					mNubes[i].transform.position = position;
				}

			} else {
				// The first hidden cloud found after the timer runs out comes back at x 700 with
				// its old y and z. The reset then blocks every other cloud and mountain until the
				// timer runs out again.
				if (mCurrentTimerRespawnMovingObject > mTimerRespawnMovingObject)
				{
					Vector3 positionAux = mNubes[i].transform.position;
					mNubes[i].transform.position = new Vector3(700.0f, positionAux.y, positionAux.z);
					mNubes[i].GetComponent<Renderer>().enabled = true;
					mCurrentTimerRespawnMovingObject = 0.0f;
				}
			}

		}

		//Actualizar las montañas. Las que salgan enteras del juego se desactivan (no se hace un recycle porque es mÃ¡s que coste eficiente asÃ­ y deberÃ­a durar todo el juego con poco). Luego cada tiempo se tomarÃ¡ la posiciÃ³n de la que estÃ© desactivada y se moverÃ¡ a la derecha. Se activarÃ¡ y seguirÃ¡ su movimiento.
		for (int i = 0; i < mMountains.Count; i++)
		{
			// Same visibility test, parallax and respawn as for clouds. Clouds are checked first,
			// so a mountain comes back only when the timer has not already been spent on a cloud
			// this frame.
			if (mMountains[i].GetComponent<Renderer>().enabled)
			{
				Vector3 position = mMountains[i].transform.position;
				Vector3 aSize = mMountains[i].GetComponent<Renderer>().bounds.size;
				
				if (position.x + aSize.x < mPlayer.transform.position.x)
				{
					mMountains[i].GetComponent<Renderer>().enabled = false;
				}
				else
				{
					float z = 0.0f;
					if (position.z > mPlayer.transform.position.z)
					{
						z = 0.5f;
					} else {
						z = 1.5f;
					}
					position.x -= aDesplazamiento * z;
					mMountains[i].transform.position = position;
				}
				
			} else {
				if (mCurrentTimerRespawnMovingObject > mTimerRespawnMovingObject)
				{
					Vector3 positionAux = mMountains[i].transform.position;
					mMountains[i].transform.position = new Vector3(700.0f, positionAux.y, positionAux.z);
					mMountains[i].GetComponent<Renderer>().enabled = true;
					mCurrentTimerRespawnMovingObject = 0.0f;
				}
			}
			
		}
	}

	private void UpdateObstacles(float aDesplazamiento)
	{
		for (int i = 0; i < mBoxesList.Count; ++i)
		{
			if (mBoxesList[i].GetComponent<Renderer>().enabled)
			{
				Vector3 position = mBoxesList[i].transform.position;
				Vector3 aSize = mBoxesList[i].GetComponent<Renderer>().bounds.size;

				// Obstacles stay in play until they are four of their own widths behind the
				// player. Hiding one returns it to its pool.
				if (position.x + aSize.x * 4 < mPlayer.transform.position.x)
				{
					mBoxesList[i].GetComponent<Renderer>().enabled = false;
					mBoxesLogic[i].DisablePhysics();
				}
				else
				{
					position.x -= aDesplazamiento;
					// Boxes are moved through their movable solid component, and spikes and coins
					// through their trigger, so that the physics follows the drawn position.
					mBoxesSolidMovable[i].MoveToPosition(position);
				}
			}
		}

		for (int i = 0; i < mSpikesList.Count; ++i)
		{
			if (mSpikesList[i].GetComponent<Renderer>().enabled)
			{
				Vector3 position = mSpikesList[i].transform.position;
				Vector3 aSize = mSpikesList[i].GetComponent<Renderer>().bounds.size;
				
				if (position.x + aSize.x * 4< mPlayer.transform.position.x)
				{
					mSpikesList[i].GetComponent<Renderer>().enabled = false;
					// Disabling the trigger with the renderer keeps a hidden spike out of play.
					mSpikesPhysics[i].Disable();
				}
				else
				{
					position.x -= aDesplazamiento;
					mSpikesPhysics[i].MoveToPosition(position);
				}
			}
		}

		for (int i = 0; i < mCoinsList.Count; ++i)
		{
			if (mCoinsList[i].GetComponent<Renderer>().enabled)
			{
				Vector3 position = mCoinsList[i].transform.position;
				Vector3 aSize = mCoinsList[i].GetComponent<Renderer>().bounds.size;
				
				if (position.x + aSize.x * 4 < mPlayer.transform.position.x)
				{
					mCoinsList[i].GetComponent<Renderer>().enabled = false;
					mCoinsPhysics[i].Disable();
				}
				else
				{
					position.x -= aDesplazamiento;
					mCoinsPhysics[i].MoveToPosition(position);
				}
			}
		}

		// Spawning takes the frame in place of the distance and difficulty accumulation, so that
		// frame's displacement is not counted.
		if (mDistanceSequencebegin >= mDistanceGenerateSequence)
		{

			mDistanceSequencebegin = 0.0f;
			//MÃ¡quina de estados que maneja el cambio de dificultad

			if (mCurrentTimerDifficulty > mTimerChangeDifficulty)
			{
				mCurrentTimerDifficulty = 0.0f;
				if (mCurrentDifficulty == TDifficulty.PIECE_OF_CAKE)
				{
					mCurrentDifficulty = TDifficulty.NORMAL;
				}
				else
					if (mCurrentDifficulty == TDifficulty.NORMAL)
					{
						mCurrentDifficulty = TDifficulty.HARDCORE;
					}
					else
						if (mCurrentDifficulty == TDifficulty.HARDCORE)
						{
							mCurrentDifficulty = TDifficulty.PROFESSIONAL;
						}
				
			}

			/*En el transcurso de la partida se vará un delta time constante para poder generar los obstáculos a tiempo de que entren en la pantalla.

			Cada vez que se detecte que ya es el momento de generar algo se calculará que posición tiene que ocupar cada y se va calculando a medida que vamos recorriendo el array.

			Tomamos siempre sobre el punto superior izquierdo de la pantalla.

			*/

			GenerateCombination();
			// Each slot is 100 units right of the one before, so slot k sits at x 500 + 100k.
			Vector3 aPositionOffset = Vector3.zero;
			for (int i = 0; i < mCurrentSequence.Count; ++i)
			{
				Vector3 aPosition = Vector3.zero;
				// SB is handled here as a top box and again below as a spike, so one slot can use
				// two pools.
				if (mCurrentSequence[i] == TItemSequences.BD || mCurrentSequence[i] == TItemSequences.SB || mCurrentSequence[i] == TItemSequences.BU)
				{
					if (mCurrentSequence[i] == TItemSequences.BD)
					{
						aPosition = mPositionRespawnBoxBottom + aPositionOffset;
					}
					else
					{
						aPosition = mPositionRespawnBoxTop + aPositionOffset;
					}
					//Buscamos la primera caja que se encuentre recycled
					for (int j = 0; j < mBoxesList.Count; ++j)
					{
						if (!mBoxesList[j].GetComponent<Renderer>().enabled)
						{
							mGameWorldManager.RecycleGameObject(mBoxesList[j], aPosition + aPositionOffset, Quaternion.identity);
							mBoxesSolidMovable[j].MoveToPosition(aPosition);
							mBoxesLogic[j].EnablePhysics();
							mBoxesList[j].GetComponent<Renderer>().enabled = true;
							break;
						}
					}
				}

				// S, SB and SC each place a spike at the spike height.
				if (mCurrentSequence[i] == TItemSequences.S || mCurrentSequence[i] == TItemSequences.SB || mCurrentSequence[i] == TItemSequences.SC)
				{
					aPosition = mPositionRespawnSpikes + aPositionOffset;
					//Buscamos la primera caja que se encuentre recycled
					for (int j = 0; j < mSpikesList.Count; ++j)
					{
						if (!mSpikesList[j].GetComponent<Renderer>().enabled)
						{
							mGameWorldManager.RecycleGameObject(mSpikesList[j], aPosition, Quaternion.Euler(0.0f, 180.0f, 0.0f));
							mSpikesPhysics[j].Enable();
							mSpikesPhysics[j].MoveToPosition(aPosition);
							mSpikesList[j].GetComponent<Renderer>().enabled = true;
							break;
						}
					}
				}

				// SC puts a coin at the top height above its spike, because only CD selects the
				// bottom point.
				if (mCurrentSequence[i] == TItemSequences.CD || mCurrentSequence[i] == TItemSequences.CU || mCurrentSequence[i] == TItemSequences.SC)
				{
					if (mCurrentSequence[i] == TItemSequences.CD)
					{
						aPosition = mPositionRespawnBoxBottom + aPositionOffset;
					}
					else
					{
						aPosition = mPositionRespawnBoxTop + aPositionOffset;
					}
					//Buscamos la primera caja que se encuentre recycled
					for (int j = 0; j < mCoinsList.Count; ++j)
					{
						if (!mCoinsList[j].GetComponent<Renderer>().enabled)
						{
							mGameWorldManager.RecycleGameObject(mCoinsList[j], aPosition + aPositionOffset, Quaternion.identity);
							mCoinsPhysics[j].Enable();
							mCoinsPhysics[j].MoveToPosition(aPosition);
							mCoinsList[j].GetComponent<Renderer>().enabled = true;
							break;
						}
					}
				}
				
				aPositionOffset.x += 100.0f;//Offset 1 Unidad de la cuadrÃ­cula
			}
		} else {
			mDistanceSequencebegin += aDesplazamiento; //Mientras la distancia no haya generado el objecto no sigue la secuencia
			mCurrentTimerDifficulty += Time.deltaTime; //Segun el timer tiene que cambiar la dificultad
		}
	}

	private int GetRandomNumber(int range)
	{
		// UnityEngine.Random.value can return exactly 1.0, which would give range itself. The next
		// line clamps that to the last index, so range 7 gives at most 6.
		int rdm = (int)(Random.value * range);
		if (rdm == range) rdm = range - 1; //Cap√≥n
		return rdm;
	}

	private void GenerateCombination()
	{
		mRound++;
		// With a frequency of 3, rounds 3, 6, 9 and so on draw from mCoinSequences whatever the
		// difficulty. Other rounds draw by difficulty.
		if (mRound % CoinSequenceFrequency == 0)
		{
			mCurrentSequence = mCoinSequences[GetRandomNumber(mCoinSequences.Count)];
		} else {
		switch (mCurrentDifficulty)
		{
			case TDifficulty.PIECE_OF_CAKE:
				mCurrentSequence = mNormalSequences[GetRandomNumber(mNormalSequences.Count)];
				break;
			case TDifficulty.NORMAL:
				// Random.value below 0.8 gives an 80% share of normal patterns and a 20% share of
				// hard ones.
				if (Random.value < 0.8f)
				{
					mCurrentSequence = mNormalSequences[GetRandomNumber(mNormalSequences.Count)];
				}
				else
				{
					mCurrentSequence = mHardSequences[GetRandomNumber(mHardSequences.Count)];
				}
				break;
			case TDifficulty.HARDCORE:
				if (Random.value < 0.8f)
				{
					mCurrentSequence = mHardSequences[GetRandomNumber(mHardSequences.Count)];
				}
				else
				{
					mCurrentSequence = mProfesionalSequences[GetRandomNumber(mProfesionalSequences.Count)];
				}
				break;
			case TDifficulty.PROFESSIONAL:
				// At the top level a third of the picks still come from the hard table.
				if (Random.value < 0.66f)
				{
					mCurrentSequence = mProfesionalSequences[GetRandomNumber(mProfesionalSequences.Count)];
				}
				else
				{
					mCurrentSequence = mHardSequences[GetRandomNumber(mHardSequences.Count)];
				}
				break;
			default:
				break;
		}
			}

	}

	public void SetSpawnObstacles(bool aSpawn)
	{
		// While false, UpdateObstacles does not run, so pooled items freeze, no patterns spawn and
		// neither the distance nor the difficulty timer advances.
		mSpawnObstacles = aSpawn;
	}

	/// <summary>
	/// Declaration order is the order UpdateObstacles steps through, one level per spawned pattern.
	/// </summary>
	private enum TDifficulty 
	{
		PIECE_OF_CAKE = 0, //Antes era easy
		NORMAL,
		HARDCORE,
		PROFESSIONAL
	};

	

}
