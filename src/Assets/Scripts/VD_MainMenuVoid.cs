/*
 * Pulses the object's scale around its starting scale and, on request, grows it toward maxScale or
 * shrinks it toward normalScale. LateUpdate advances whichever transition flag is set and layers a
 * sine wobble on top, while Force snaps a running transition to its end.
 */
using UnityEngine;

public class VD_MainMenuVoid : VD_Logic
{
    Vector3 initialScale;
    float currentScale;

    bool goingInsideVoid;
    bool goingOutsideVoid;

    public float scaleVariationPerc = 0.2f;
    public float scalingSpeed = 0.1f;

    public float goInsideSpeed = 1f;
    public float goOutsideSpeed = 1f;

    public float maxScale = 2;
    public float normalScale = 1;

    bool moveNormal;

    public override void Reset()
    {
        base.Reset();

        // Resets to 1 rather than normalScale, so the two agree only at their default values.
        currentScale = 1;
        goingInsideVoid = false;
        goingOutsideVoid = false;
    }

    public override void Initialize()
    {
        base.Initialize();

        initialScale = transform.localScale;

    }
    public override void LateUpdate()
    {
        if (!IsInitialized())
        { return; }

        base.LateUpdate();

        if (goingInsideVoid)
        {
            // The speed is per second: at 1, growing from 1 to the default maxScale of 2 takes
            // about one second.
            currentScale += goInsideSpeed * Time.deltaTime;

            if (currentScale > maxScale)
            {
                currentScale = maxScale;
                goingInsideVoid = false;
            }

            transform.localScale = initialScale * currentScale;
        }
        else if (goingOutsideVoid)
        {
            currentScale -= goOutsideSpeed * Time.deltaTime;

            if (currentScale < normalScale)
            {
                currentScale = normalScale;
                goingOutsideVoid = false;
            }

            transform.localScale = initialScale * currentScale;
        }


        // The result is initialScale × currentScale × (1 + variation × sin); with the defaults the
        // size swings between 0.8 and 1.2 times, one cycle about every 63 seconds.
        transform.localScale = initialScale * currentScale + (initialScale * currentScale) * scaleVariationPerc * Mathf.Sin(Time.time * scalingSpeed);

    }

    public void Force()
    {
        if (goingInsideVoid)
        {
            currentScale = maxScale;
            goingInsideVoid = false;
        }
        else if (goingOutsideVoid)
        {
            currentScale = normalScale;
            goingOutsideVoid = false;
        }
    }
    public bool IsDoingAnimation()
    {
        return goingInsideVoid || goingOutsideVoid;
    }

    public void GoInsideVoid()
    {
        goingInsideVoid = true;
        goingOutsideVoid = false;
    }

    public void GoOutsideVoid()
    {
        goingOutsideVoid = true;
        goingInsideVoid = false;
    }
}
