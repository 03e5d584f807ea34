/*
 * A flickering light that alternates between two meshes while on and two meshes while off,
 * swapping every timeBetweenChanges seconds. The public on flag drives it: UpdateState moves
 * between Activated and Disactivated whenever the flag disagrees with the current state.
 * ChangeState then shows the first mesh of the new pair.
 */
using UnityEngine;

public class VD_Light : VD_Logic {

    public Mesh lightOn1;
    public Mesh lightOn2;
    public Mesh lightOff1;
    public Mesh lightOff2;

    public float timeBetweenChanges = 0.5f;
    private float currentTime;

    private bool pass1 = true;
    
    public bool on = false;

    private MeshFilter meshFilter;

    public override void Initialize() {
        meshFilter = GetComponent<MeshFilter>();
        base.Initialize();
    }

    public override void Reset() {
        // Range with int arguments returns an int from 0 to 49, so the first swap comes after 0 to
        // 0.49 s. This staggers lights that share the same timeBetweenChanges.
        float random = UnityEngine.Random.Range(0, 50);
        random *= 0.01f;
        currentTime = random;
        // Reset always starts the light off. Setting on from outside switches it to Activated on
        // the next state update.
        on = false;
        base.Reset();
    }

    protected override LogicState UpdateState() {
        switch (currentState) {
            case LogicState.Activated:
                if (!on) {
                    return LogicState.Disactivated;
                }
                currentTime -= Time.deltaTime;

                if (currentTime <= 0) {
                    currentTime = timeBetweenChanges;
                    if (pass1) {
                        pass1 = false;
                        meshFilter.mesh = lightOn2;
                    } else {
                        pass1 = true;
                        meshFilter.mesh = lightOn1;
                    }
                }
                break;
            case LogicState.Disactivated:
                if (on) {
                    return LogicState.Activated;
                }
                currentTime -= Time.deltaTime;
                if (currentTime <= 0) {
                    currentTime = timeBetweenChanges;
                    if (pass1) {
                        pass1 = false;
                        meshFilter.mesh = lightOff2;
                    } else {
                        pass1 = true;
                        meshFilter.mesh = lightOff1;
                    }
                }
                break;
        }
        return currentState;
    }

    protected override void ChangeState(LogicState newState) {
        switch (newState) {            
            case LogicState.Activated:
                meshFilter.mesh = lightOn1;
                break;
            case LogicState.Disactivated:
                meshFilter.mesh = lightOff1;
                break;
        }
        base.ChangeState(newState);
    }
}
