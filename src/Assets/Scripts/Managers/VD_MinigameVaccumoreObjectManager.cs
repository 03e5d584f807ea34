/*
 * Pools and places the falling food and the bonus for the Vaccumore minigame. Initialize prebuilds
 * four instances of each of seven food prefabs plus one bonus, all at the parking position x =
 * 600. Reset rebuilds the list of food kinds in play. GenerateOneAliment queues a hidden instance
 * from the matching pool, creating one when none is free. UpdateManager, ticked each frame, spawns
 * one queued item per interval at one of three points, wraps fallen food back up and spawns the
 * bonus on its own random timer. A disabled renderer marks an object as free.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_MinigameVaccumoreObjectManager : VD_Logic
{
    public  GameObject              mAlimento1;
    public  GameObject              mAlimento2;
    public  GameObject              mAlimento3;
    public  GameObject              mAlimento4;
    public  GameObject              mAlimento5;
    public  GameObject              mAlimento6;
    public  GameObject              mAlimento7;
    public  GameObject				mBonus;

	private VD_GameWorldManager 	mGameWorldManager;

    /// <summary>
    /// Names of the food kinds currently allowed. The list is always a prefix of mAllAliments,
    /// grown by GenerateRandomMenuForVaccumore.
    /// </summary>
    private  List<string>							mPossibleAliments;
    private  List<string>							mAllAliments;
    /// <summary>
    /// The three food spawn points. UpdateManager compares mLastRespawnPosition against them by
    /// value so that a point is not repeated.
    /// </summary>
    private  Vector3 					            mRespawnPositionA = new Vector3(350, 150, -6.8f);
    private  Vector3 					            mRespawnPositionB = new Vector3(-350, 50, -6.8f);
    private  Vector3 					            mRespawnPositionC = new Vector3(350, 0, -6.8f);
	private  Vector3 								mRespawnBonus = new Vector3(0, 150, -6.8f);

    /// <summary>
    /// Point used by the last food spawn. Reset sets it to zero, which matches none of the three
    /// points, so the first spawn follows the first random draw directly.
    /// </summary>
    private  Vector3 					            mLastRespawnPosition;
    /// <summary>
    /// While true, visible food that falls below y = -190 is moved back up to y = 200.
    /// NotRespawnTop clears it.
    /// </summary>
    private  bool						            mRespawnTop;
	/// <summary>
	/// Seconds since the last food spawn. It keeps counting while nothing hidden is queued, so a
	/// waiting item spawns on the first frame one is available.
	/// </summary>
	private  float				                    mTimer;
	private  float				                    mTimerBonus;
	private  float				                    TimerSpawnAliments;
    private  float									TimerSpawnBonusMin;
    private  float									TimerSpawnBonusVariation;
    /// <summary>
    /// Current bonus delay, drawn as TimerSpawnBonusMin plus up to TimerSpawnBonusVariation.
    /// </summary>
    private  float				                    mTimeSpawnBonus;
    private  int					                mVaccumoreMenuSize;
    /// <summary>
    /// Highest allowed index into mAllAliments. The number of kinds in play is this value plus one.
    /// </summary>
    private  int					                mDifferentMenuElements;

    /// <summary>
    /// Queue of pooled food that UpdateManager walks each frame. It is shuffled after each add and
    /// each spawn, so the spawn order is mixed.
    /// </summary>
    private  List<VD_LogicAlimentVaccumore>			mSpawnList;
    private  List<VD_LogicAlimentVaccumore>			mAlimento1List;
    private  List<VD_LogicAlimentVaccumore>			mAlimento2List;
    private  List<VD_LogicAlimentVaccumore>			mAlimento3List;
    private  List<VD_LogicAlimentVaccumore>			mAlimento4List;
    private  List<VD_LogicAlimentVaccumore>			mAlimento5List;
    private  List<VD_LogicAlimentVaccumore>			mAlimento6List;
    private  List<VD_LogicAlimentVaccumore>			mAlimento7List;

    private VD_LogicPlayerVaccumore					mVaccumoreA;
    private VD_LogicPlayerVaccumore					mVaccumoreB;
    private VD_LogicPlayerVaccumore					mVaccumoreC;

    public override void Initialize()
    {
        base.Initialize();
		mGameWorldManager = VD_GameWorldManager.Instance;

        mSpawnList = new List<VD_LogicAlimentVaccumore>();

        mPossibleAliments = new List<string>();
        mAllAliments = new List<string>();
        mAllAliments.Add("Alimento1");
        mAllAliments.Add("Alimento2");
        mAllAliments.Add("Alimento3");
        mAllAliments.Add("Alimento4");
        mAllAliments.Add("Alimento5");
        mAllAliments.Add("Alimento6");
        mAllAliments.Add("Alimento7");
		mVaccumoreA = GameObject.Find("VaccumoreMinigameUp").GetComponent<VD_LogicPlayerVaccumore>();
		mVaccumoreB = GameObject.Find("VaccumoreMinigameCenter").GetComponent<VD_LogicPlayerVaccumore>();
		mVaccumoreC = GameObject.Find("VaccumoreMinigameDown").GetComponent<VD_LogicPlayerVaccumore>();

        mAlimento1List = new List<VD_LogicAlimentVaccumore>();
        mAlimento2List = new List<VD_LogicAlimentVaccumore>();
        mAlimento3List = new List<VD_LogicAlimentVaccumore>();
        mAlimento4List = new List<VD_LogicAlimentVaccumore>();
        mAlimento5List = new List<VD_LogicAlimentVaccumore>();
        mAlimento6List = new List<VD_LogicAlimentVaccumore>();
        mAlimento7List = new List<VD_LogicAlimentVaccumore>();

        // Four instances of each kind are created up front at the parking position.
        // GetFirstUnusedAliment creates more only when no instance of a kind has its renderer
        // disabled.
        for (int i = 0; i < 4; i++)
        {
            GameObject alimento = mGameWorldManager.CreateGameObject(mAlimento1, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0)));
            mAlimento1List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
            alimento = mGameWorldManager.CreateGameObject(mAlimento2, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0))); 
            mAlimento2List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
            alimento = mGameWorldManager.CreateGameObject(mAlimento3, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0))); 
            mAlimento3List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
            alimento = mGameWorldManager.CreateGameObject(mAlimento4, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0))); 
            mAlimento4List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
            alimento = mGameWorldManager.CreateGameObject(mAlimento5, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0))); 
            mAlimento5List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
            alimento = mGameWorldManager.CreateGameObject(mAlimento6, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0))); 
            mAlimento6List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
            alimento = mGameWorldManager.CreateGameObject(mAlimento7, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0))); 
            mAlimento7List.Add(alimento.GetComponent<VD_LogicAlimentVaccumore>());
        }
		// The bonus prefab reference is replaced by its single spawned instance, which
		// UpdateManager reuses for every bonus.
		mBonus = mGameWorldManager.CreateGameObject(mBonus, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 0, 0)));
    }

    public override void Reset()
    {
		base.Reset();
        mTimer = 0;
        mRespawnTop = true;
		mLastRespawnPosition = Vector3.zero;
		mTimerBonus = 0;
        // Starting at index 3 means Alimento1 to Alimento4 are in play after the rebuild below.
        // The list is cleared first so that the rebuild starts from index 0.
        mDifferentMenuElements = 3;
        mVaccumoreMenuSize = 6;

        mPossibleAliments.Clear();
        GenerateRandomMenuForVaccumore(true);
    }


    #region Public
    /*  SETTERS, GETTERS...
     */

    public string  GenerateOneAliment()
    {
        // Random.Range with int bounds excludes the maximum, so every allowed kind can be picked.
        // The list must hold at least one name, and Reset adds four.
        string alimento = mPossibleAliments[Random.Range(0, mPossibleAliments.Count)];
        // The instance is only queued here. UpdateManager later places and shows it.
        mSpawnList.Add(GetAliment(alimento));
        mSpawnList.Shuffle();
        return alimento;
    }

    public void    IncreaseDifferentMenuElements()
    {
        // Caps the index at Count - 1 (6), so at most all seven kinds become possible and further
        // calls change nothing.
        if (mDifferentMenuElements < mAllAliments.Count -1)
            mDifferentMenuElements++;
    }

    public int     GetVaccumoreMenuSize()
    {
        return mVaccumoreMenuSize;
    }

    public void    InitializeValues( float aTimerSpawnAliments, float aTimerSpawnBonusMin, float aTimerSpawnBonusVariation)
    {
        TimerSpawnAliments = aTimerSpawnAliments;
        TimerSpawnBonusMin = aTimerSpawnBonusMin;
        TimerSpawnBonusVariation = aTimerSpawnBonusVariation;
        // Example: a minimum of 10, a variation of 5 and a Random.value of 0.4 give a first bonus
        // delay of 12 seconds.
        mTimeSpawnBonus = aTimerSpawnBonusMin + Random.value * aTimerSpawnBonusVariation;
    }

    public void    SetSpawnAlimentsTimer(float aTimerSpawnAliments)
    {
        TimerSpawnAliments = aTimerSpawnAliments;
    }

    // FUNC: rellena un menu de un vacumore con todas las comidas posibles.
    public void GenerateRandomMenuForVaccumore(bool resetMenus)
    {

        // GENERATE RANDOM MENU
        for (int i = mPossibleAliments.Count; i < mDifferentMenuElements + 1; i++)
        {
            // Only names beyond the current count are appended, so repeated calls never duplicate
            // kinds. Example: with 4 names and mDifferentMenuElements raised to 4, only
            // mAllAliments[4] (Alimento5) is added.
            mPossibleAliments.Add(mAllAliments[i]);
        }
        // Each player refills its menu from the updated list. resetMenus is true from Reset and
        // false from the minigame's timed widening.
        mVaccumoreA.FillVaccumoreMenu(resetMenus);
        mVaccumoreB.FillVaccumoreMenu(resetMenus);
        mVaccumoreC.FillVaccumoreMenu(resetMenus);
    }


    #endregion//Public



    #region ObjectManagement


    public void SetSpawningObjects(List<string> aList)
    {
        mSpawnList.Clear();
        for (int i = 0; i < aList.Count; i++)
        {
        }
        mSpawnList.Shuffle();
    }

    VD_LogicAlimentVaccumore GetFirstUnusedAliment(ref List<VD_LogicAlimentVaccumore> alimentList, GameObject prefabToCreate)
    {
        // A disabled renderer marks an instance as free, and the first free one in list order is
        // returned.
        for(int i =0 ; i < alimentList.Count; i++)
        {
            if (!alimentList[i].GetComponent<Renderer>().enabled)
            {
                return alimentList[i];
            }
        }

        // When none is free, a new instance is built from the prefab at the parking position and
        // added to the pool, so pools grow with demand and never shrink.
        GameObject mNewAlimentGameObject =mGameWorldManager.CreateGameObject(prefabToCreate, new Vector3(600, 0, -6.8f), Quaternion.Euler(new Vector3(0, 180, 0)));

        VD_LogicAlimentVaccumore mNewAliment = mNewAlimentGameObject.GetComponent<VD_LogicAlimentVaccumore>();

        alimentList.Add(mNewAliment);

        Debug.Log (" N**** create element! ");
        return mNewAliment;
    }

    VD_LogicAlimentVaccumore GetAliment(string s)
    {
        // Maps a kind name to its pool and prefab. Any name outside Alimento1 to Alimento7 yields
        // null.
        switch (s)
        {
            case "Alimento1" :
                {
                    return GetFirstUnusedAliment(ref mAlimento1List, mAlimento1);
                }
            case "Alimento2" :
                {
                    return GetFirstUnusedAliment(ref mAlimento2List, mAlimento2);
                }
            case "Alimento3" :
                {
                    return GetFirstUnusedAliment(ref mAlimento3List, mAlimento3);
                }
            case "Alimento4" :
                {
                    return GetFirstUnusedAliment(ref mAlimento4List, mAlimento4);
                }
            case "Alimento5" :
                {
                    return GetFirstUnusedAliment(ref mAlimento5List, mAlimento5);
                }
            case "Alimento6" :
                {
                    return GetFirstUnusedAliment(ref mAlimento6List, mAlimento6);
                }
            case "Alimento7" :
                {
                    return GetFirstUnusedAliment(ref mAlimento7List, mAlimento7);
                }
        }
        return null;
    }


    public void UpdateManager()
    {
        // Both timers advance every frame, even while nothing is waiting to spawn.
        mTimer += Time.deltaTime;
        mTimerBonus += Time.deltaTime;
        for (int i = 0; i < mSpawnList.Count; i++)
        {
            // Hidden entries are candidates for spawning. Visible ones are in play and may need
            // wrapping.
            if (!mSpawnList[i].GetComponent<Renderer>().enabled)
            {
                // mTimer is set back to zero after a spawn, so at most one food item spawns per
                // call.
                if (mTimer > TimerSpawnAliments)
                {
                    Vector3 respawnPosition = Vector3.zero;
                    // The first draw picks each point with about a one-in-three chance. If it
                    // matches the previous point, a second 50/50 draw picks one of the other two,
                    // so no point is used twice in a row. Example: last A, first draw 0.2, second
                    // draw 0.7 gives C.
                    float posicion = Random.value;
                    if (posicion < 0.333)
                    {
                        if (mLastRespawnPosition == mRespawnPositionA)
                        {
                            if (Random.value < 0.5)
                            {
                                respawnPosition = mRespawnPositionB;
                            }
                            else
                            {
                                respawnPosition = mRespawnPositionC;
                            }
                        }
                        else
                        {
                            respawnPosition = mRespawnPositionA;
                        }
                    }
                    else if (posicion < 0.666)
                    {
                        if (mLastRespawnPosition == mRespawnPositionB)
                        {
                            if (Random.value < 0.5)
                            {
                                respawnPosition = mRespawnPositionA;
                            }
                            else
                            {
                                respawnPosition = mRespawnPositionC;
                            }
                        }
                        else
                        {
                            respawnPosition = mRespawnPositionB;
                        }
                    }
                    else
                    {
                        if (mLastRespawnPosition == mRespawnPositionC)
                        {
                            if (Random.value < 0.5)
                            {
                                respawnPosition = mRespawnPositionB;
                            }
                            else
                            {
               

                                respawnPosition = mRespawnPositionA;
                            }
                        }
                        else
                        {
                            respawnPosition = mRespawnPositionC;
                        }
                    }

					mLastRespawnPosition = respawnPosition;
                    // Activate runs first. The move then skips collision checks and the velocity
                    // is cleared, so the item starts from rest at the spawn point.
                    mSpawnList[i].Activate();
                    mSpawnList[i].GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(respawnPosition);
					mSpawnList[i].GetComponent<VD_PhysicsMovable>().SetVelocity(Vector3.zero);
                    mSpawnList[i].GetComponent<Renderer>().enabled = true;
                    // Reshuffling means a different hidden entry can come first next time.
                    mSpawnList.Shuffle();
                    mTimer = 0f;
                }
                else
                {
					// Hidden entries that are not yet due are held at the parking position.
					mSpawnList[i].GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(new Vector3(600, 0, -6.8f));
                }
            }
            else if (mRespawnTop) // CHANGE PLACE INSIDE FROM DOWN TO TOP
            {
                // Food below y = -190 is lifted to y = 200 with its x kept and its velocity
                // cleared, so it stays in play instead of returning to the pool.
                if (mSpawnList[i].GetComponent<VD_PhysicsMovable>().transform.position.y < -190)
                {
					Vector3 position = mSpawnList[i].GetComponent<VD_PhysicsMovable>().transform.position;
                    position.y = 200;
					mSpawnList[i].GetComponent<VD_PhysicsMovable>().SetVelocity(Vector3.zero);
					mSpawnList[i].GetComponent<VD_PhysicsMovable>().transform.position = position;
                }
            }
        }

		// The bonus has its own timer. mTimerBonus also runs while the bonus is visible, so the
		// delay counts from the last spawn and the bonus can reappear on the first frame after it
		// hides.
		if( !mBonus.GetComponent<Renderer>().enabled )
		{
			if(mTimerBonus > mTimeSpawnBonus)
			{
                mTimerBonus = 0f;
                // Example: a minimum of 8, a variation of 4 and a draw of 0.5 give a next delay of
                // 10 seconds.
                mTimeSpawnBonus = TimerSpawnBonusMin + Random.value * TimerSpawnBonusVariation;
				Vector3 Respawn = mRespawnBonus;
				float posicion = Random.value;
				// The bonus x is spread over 0 to 140 at height 150. For example, a draw of 0.5
				// gives x = 70.
				Respawn.x = posicion * 140;
                mBonus.GetComponent<VD_LogicBonusVaccumore>().Activate();
				mBonus.GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(Respawn);
				mBonus.GetComponent<VD_PhysicsMovable>().SetVelocity(Vector3.zero);
				mBonus.GetComponent<Renderer>().enabled = true;
				mBonus.GetComponent<VD_PhysicsMovable>().SetIgnoreObjectsCollisions(true); // Not collisioning with other elements.
				mBonus.GetComponent<VD_PhysicsMovable>().canActivateTriggers = false;
				mGameWorldManager.PlayFx("Flower_grab2", this.gameObject);
			}
			else
			{
				// A hidden bonus that is waiting for its delay is held at the parking position.
				mBonus.GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(new Vector3(600, 0, -6.8f));
			}
		}
		else // REINICIO BONUS
		{
			// When a visible bonus falls past y = -200, SendMessageUpwards calls ComerAlimento on
			// components of the bonus and its parents, with no error if none handles it.
			if (mBonus.GetComponent<VD_PhysicsMovable>().transform.position.y < -200)
			{
                mBonus.SendMessageUpwards("ComerAlimento", SendMessageOptions.DontRequireReceiver);
			}
		}
    }
    /// <summary>
    /// The minigame logic calls this at game over, so falling food is no longer wrapped back to the
    /// top.
    /// </summary>
    public void NotRespawnTop()
    {
        mRespawnTop = false;
    }

	#endregion
}
