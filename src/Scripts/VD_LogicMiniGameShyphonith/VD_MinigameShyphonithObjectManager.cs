/*
 * Keeps fixed pools of targets, bonuses and bombs and launches them one at a time from a shared
 * respawn point, with random speed and angle, while the game gets harder over time. Initialize
 * creates the pools and finds the game logic. InitializeValues must supply the tuning before
 * UpdateManager runs, because every tuning field starts at zero. UpdateManager reads
 * Time.deltaTime, so it expects one call per frame, and drives three timers: spawning, free-fall
 * speed-up and spawn-interval shrinking. Reset and HideAllObjects park every object, and
 * CrashEmAll destroys the active set and scores the visible targets.
 */
using UnityEngine;
using System.Collections.Generic;




public class VD_MinigameShyphonithObjectManager : VD_Logic {

    /// <summary>
    /// Idle pooled objects wait at this point, and every launch starts from it.
    /// </summary>
    private Vector3 mRespawnPosition = new Vector3(300f,-170f,-6f);

    /// <summary>
    /// The pool sizes are fixed at 30 targets, 4 bonuses and 2 bombs, so no more than that many of
    /// each kind can be in flight at once.
    /// </summary>
    private List<VD_LogicElementsShyphonith> mTargetsList;
    private List<VD_LogicElementsShyphonith> mBonusList;
    private List<VD_LogicElementsShyphonith> mBombsList;

    public GameObject mBox;
    public GameObject mBonus;
    public GameObject mBomba;


    //Dificulty variables
    float MinimaVelocidad = 0;
    float MaximaVariacionVelocidad = 0;
    float MinimoAngulo = 0;
    float MaximaVariacionAngulo = 0;
    float TimerCambioVelocidad = 0;
    float FactorCambioVelocidad = 0;

    /// <summary>
    /// This is the current spawn interval in seconds. UpdateManager lowers it, so it is live state
    /// and not only configuration.
    /// </summary>
    float TiempoRespawnObjects = 0f;
    float TiempoCambioRespawn = 0;
    float FactorCambioRespawn = 0;
    float MinimoTiempoRespawn = 0f;


    /// <summary>
    /// Each of these timers adds up frame time and goes back to zero when its threshold is crossed.
    /// </summary>
    float mTimerChangeVelocity = 0;
    float mTimerRespawnChange = 0;
    float mTimerRespawnObject = 0f;

    float FactorTiempoVelocidadCaidaLibre = 0;

    /// <summary>
    /// These are cumulative thresholds checked in order against Random.value. For example, 0.7, 0.9
    /// and 1.0 give a 70% chance of a target, 20% of a bonus and 10% of a bomb. A threshold set
    /// lower than the one before it makes its branch unreachable.
    /// </summary>
    float RangoProbabilidadTarget = 0;
    float RangoProbabilidadBonus = 0;
    float RangoProbabilidadBomb = 0;


    protected VD_MiniGameShyphonithLogic mGameLogic;


	public override void Initialize () {
        base.Initialize();

        mTargetsList = new List<VD_LogicElementsShyphonith>();    
        for (int i = 0; i < 30; i++)
        {            
           GameObject lTarget =  (GameObject)Instantiate(mBox, mRespawnPosition, Quaternion.Euler(0f, 180f, 0f));
           
           mTargetsList.Add(lTarget.GetComponent<VD_LogicElementsShyphonith>());
           
        }

        mBonusList = new List<VD_LogicElementsShyphonith>();
        for (int i = 0; i < 4; i++)
        {
            GameObject lBonus = (GameObject)Instantiate(mBonus, mRespawnPosition, Quaternion.Euler(0f, 180f, 0f));
            mBonusList.Add(lBonus.GetComponent<VD_LogicElementsShyphonith>());
        }  

        mBombsList = new List<VD_LogicElementsShyphonith>();
        for (int i = 0; i < 2; i++)
        {
            GameObject lSphere = (GameObject)Instantiate(mBomba, mRespawnPosition, Quaternion.Euler(0f, 180f, 0f));                   
           
            mBombsList.Add(lSphere.GetComponent<VD_LogicElementsShyphonith>());
        }


        // CrashEmAll sends its score through this reference.
        mGameLogic = FindObjectOfType(typeof(VD_MiniGameShyphonithLogic)) as VD_MiniGameShyphonithLogic;
	}


    /// <summary>
    /// The values are stored as given, with no range checks, and they overwrite any speed-up or
    /// interval shrink that UpdateManager has already applied.
    /// </summary>
    public void InitializeValues( float aMinimaVelocidad, float aMaximaVariacionVelocidad, float aMinimoAngulo, float aMaximaVariacionAngulo,
        float aTimerCambioVelocidad, float aFactorCambioVelocidad, float aTiempoRespawnObjects, float aTiempoCambioRespawn, float aFactorCambioRespawn,
        float aMinimoTiempoRespawn, float aFactorTiempoVelocidadCaidaLibre,  float aRangoProbabilidadTarget,  float aRangoProbabilidadBonus,  float aRangoProbabilidadBomb
        )
    {
      
        MinimaVelocidad = aMinimaVelocidad;
        MaximaVariacionVelocidad = aMaximaVariacionVelocidad;
        MinimoAngulo = aMinimoAngulo;
        MaximaVariacionAngulo = aMaximaVariacionAngulo;
        TimerCambioVelocidad = aTimerCambioVelocidad;
        FactorCambioVelocidad = aFactorCambioVelocidad;
        TiempoRespawnObjects = aTiempoRespawnObjects;
        TiempoCambioRespawn = aTiempoCambioRespawn;
        FactorCambioRespawn = aFactorCambioRespawn;
        MinimoTiempoRespawn = aMinimoTiempoRespawn;
        FactorTiempoVelocidadCaidaLibre = aFactorTiempoVelocidadCaidaLibre;                 
        RangoProbabilidadTarget = aRangoProbabilidadTarget;
        RangoProbabilidadBonus  = aRangoProbabilidadBonus;
        RangoProbabilidadBomb = aRangoProbabilidadBomb;        
    }

   
    /// <summary>
    /// Only the timers are zeroed here. The spawn interval and the free-fall factor keep their
    /// raised difficulty until InitializeValues is called again.
    /// </summary>
    public override void Reset() {
        base.Reset(); 
               
        HideAllObjects();
        
        mTimerChangeVelocity = 0f;
        mTimerRespawnObject = 0f;
        mTimerRespawnChange = 0f;             
    }

    public void UpdateManager()
    {
       
        float lDelta = Time.deltaTime;
        
        mTimerRespawnObject +=  lDelta;
        mTimerChangeVelocity += lDelta;
        mTimerRespawnChange += lDelta;
        
        // If no free object is found, the timer is not reset, so another spawn is tried on the
        // next frame.
        if (mTimerRespawnObject > TiempoRespawnObjects)
        {        
            float lRandomNumber = Random.value;
            VD_LogicElementsShyphonith lTemporalTarget = null;

            if (lRandomNumber < RangoProbabilidadTarget) {

                for (int i = 0; i < mTargetsList.Count; i++) {

                    // A target or bonus counts as free when its state is Disactivated, but a bomb
                    // counts as free when its renderer is off.
                    if (mTargetsList[i].GetCurrentState() == VD_Logic.LogicState.Disactivated) {
                        lTemporalTarget = mTargetsList[i];
                        break;
                    }
                }
            } else if (lRandomNumber < RangoProbabilidadBonus) {

                for (int i = 0; i < mBonusList.Count; i++) {

                    if (mBonusList[i].GetCurrentState() == VD_Logic.LogicState.Disactivated) {
                        lTemporalTarget = mBonusList[i];
                        break;
                    }
                }
            } else if (lRandomNumber <  RangoProbabilidadBomb) {
                
                for (int i = 0; i < mBombsList.Count; i++) {

                    if (!mBombsList[i].GetComponent<Renderer>().enabled)
                    {                   
                        lTemporalTarget = mBombsList[i];
                        break;
                    }
                }
            }
             
            // This is null when the random roll was above every threshold or the chosen pool had
            // nothing free.
            if (lTemporalTarget)
            {
                lTemporalTarget.GetComponent<Renderer>().enabled = true;
                          
                // For example, a minimum of 5, a variation of 3 and a Random.value of 0.5 give a
                // speed of 6.5. The angle is derived the same way.
                float lVelocidadSpawn = MinimaVelocidad + Random.value* MaximaVariacionVelocidad;                                                
                float lAnguloDisparo = MinimoAngulo + Random.value* MaximaVariacionAngulo;
                                   
                // Gravity is passed as 9.8, together with the free-fall factor that grows over
                // time.
                lTemporalTarget.GetComponent<VD_LogicElementsShyphonith>().EnablePhysics(mRespawnPosition, lVelocidadSpawn, lAnguloDisparo, 9.8f, FactorTiempoVelocidadCaidaLibre);                               
                
                mTimerRespawnObject = 0f;
            }
        }
        //Aumentemos la velocidad de caida libre, y los spawns cada unidad de tiempo
        if (mTimerChangeVelocity > TimerCambioVelocidad)
        {          
            // This factor keeps growing with no upper limit.
            FactorTiempoVelocidadCaidaLibre += FactorCambioVelocidad;
            
            mTimerChangeVelocity = 0f;            
        }
        
        if (mTimerRespawnChange > TiempoCambioRespawn)
        {
            // This step clamps at the floor. For example, an interval of 1.0, a step of 0.3 and a
            // minimum of 0.8 give 0.7, which is below the minimum, so the interval becomes 0.8.
            if ((TiempoRespawnObjects - FactorCambioRespawn) < MinimoTiempoRespawn)
            {
                TiempoRespawnObjects = MinimoTiempoRespawn;
            } else
            {                             
               TiempoRespawnObjects -= FactorCambioRespawn;
            }
            mTimerRespawnChange = 0f;

        }
    }


    public void CrashEmAll()
    {
        int lExplodeTargets = 0;
        for (int i = 0; i < mTargetsList.Count; i++)
        {
            // Only visible targets are crashed and counted, while bonuses and bombs are crashed
            // whether they are visible or not.
            if (mTargetsList[i].GetComponent<Renderer>().enabled)
            {
               
                mTargetsList[i].GetComponent<VD_LogicElementsShyphonith>().Crash(false, true);
                lExplodeTargets++;
            }
        }

        for (int i = 0; i < mBonusList.Count; i++)
        {
            mBonusList[i].GetComponent<VD_LogicElementsShyphonith>().Crash(false, false);
        }

        for (int i = 0; i < mBombsList.Count; i++)
        {
            mBombsList[i].GetComponent<VD_LogicElementsShyphonith>().Crash(false, false);
        }

      
        // Each crashed target is worth 50, so three visible targets pass 150.
        mGameLogic.SetPuntuation(lExplodeTargets * 50);
        
    }

    /// <summary>
    /// Hides and stops every pooled object. Turning off its renderer is what marks a bomb as free
    /// to spawn again.
    /// </summary>
    public void HideAllObjects()
    {
        for (int i = 0; i < mTargetsList.Count; i++)
        {
            mTargetsList[i].GetComponent<Renderer>().enabled = false;
            mTargetsList[i].GetComponent<VD_LogicElementsShyphonith>().DisablePhysics();
        }

        for (int i = 0; i < mBonusList.Count; i++)
        {
            mBonusList[i].GetComponent<Renderer>().enabled = false;
            mBonusList[i].GetComponent<VD_LogicElementsShyphonith>().DisablePhysics();
        }

        for (int i = 0; i < mBombsList.Count; i++)
        {
            mBombsList[i].GetComponent<Renderer>().enabled = false;
            mBombsList[i].GetComponent<VD_LogicElementsShyphonith>().DisablePhysics();
        }
    }
}
