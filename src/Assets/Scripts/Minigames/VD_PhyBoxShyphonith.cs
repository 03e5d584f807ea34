/*
 * Moves an object along a ballistic arc and then drops it straight down. InitializePhy must run
 * before UpdatePhy. It stores the launch point and velocity, precomputes the apex, and gives a
 * random spin. Each UpdatePhy call advances the time, and once the object is within 10 units of
 * the apex height it restarts the motion from rest at the current point. From then on only the
 * vertical term moves it.
 */
using UnityEngine;

public class VD_PhyBoxShyphonith : MonoBehaviour
{
	private Vector3 mInitialPosition;
	private Vector2 mInitialVelocity;
	private Vector2 mCurrentVelocity;
	
	private float mAngle;
	
	// Variables usadas en la actualizacion del fisico
	private Vector3 mPosition;
	private float mGravity;
	private float mElapsedTime;
	
	private float mVelocityRotation;
	
	private Vector3 mPositionMaxHeight;
	
	private float mTimeFactor;
	
	private bool mCaidaLibre;
	
	public void InitializePhy(Vector3 aPosition, float aVelocity, float aAngle, float aGravity, float aTimeFactor)
	{
		mInitialPosition = aPosition;
		mPosition = mInitialPosition;
		this.transform.position = mPosition;

		mGravity = aGravity;
		
		// Angulo inicial de salida
		mAngle = aAngle * 0.017453292f;
		mInitialVelocity.x = aVelocity * Mathf.Cos(mAngle);
		mInitialVelocity.y = aVelocity * Mathf.Sin(mAngle);
		mCurrentVelocity = mInitialVelocity;
		
		// Position con altura máxima
		mPositionMaxHeight = CalculateMaxHeight(mInitialVelocity);
		
		mCaidaLibre = false;
		
		mTimeFactor = aTimeFactor;
		
		// The spin speed is uniform in [-5, 5) degrees per second, and the starting z angle is
		// random in [0, 360).
		mVelocityRotation = -5.0f + Random.value*10.0f;
		this.transform.rotation = Quaternion.Euler(0.0f,180.0f,Random.value*360.0f);
		mElapsedTime = 0.0f;
	}
	
	public void UpdatePhy()
	{
		if(!mCaidaLibre)
		{
			// Time runs faster by 2 extra factors during the rise than during the fall.
			mElapsedTime += Time.deltaTime*(mTimeFactor+2.0f);
			
			// Calculo de la posición respecto al tiempo
			if(mPosition.y >= (mPositionMaxHeight.y-10.0f))
			{
				// Zeroing the velocities and time makes the formulas below give a pure drop from
				// the current point. For example, with vy = 100 and gravity 50, the apex is 100
				// above the start and the switch happens at 90 above.
				mCaidaLibre = true;
				
				// Ajustamos la posición y el tiempo
				mInitialPosition = mPosition;
				mInitialVelocity.x = 0.0f;
				mInitialVelocity.y = 0.0f;
				mElapsedTime = 0.0f;
			}
		}
		else
		{
			mElapsedTime += Time.deltaTime*mTimeFactor;
		}

        mPosition.x = mInitialPosition.x + mInitialVelocity.x * mElapsedTime;
		mCurrentVelocity.y = mInitialVelocity.y + mGravity * mElapsedTime;
		
		mPosition.y = mInitialPosition.y +
		            (mInitialVelocity.y * mElapsedTime) -
			        0.5f * mGravity * Mathf.Pow(mElapsedTime, 2.0f);
		this.transform.position = mPosition;
	
		this.transform.RotateAround(new Vector3(0.0f,0.0f,1.0f), mVelocityRotation*Time.deltaTime);
	}
	
	private Vector3 CalculateMaxHeight(Vector2 aInitialVelocity)
    {
        Vector3 position = Vector3.zero;
        position.z = mInitialPosition.z;
 
        // Se calcula el tiempo
        float time = aInitialVelocity.y / mGravity;
 
        position.x = mInitialPosition.x + (aInitialVelocity.x * time);
		position.y = mInitialPosition.y + aInitialVelocity.y * time - 0.5f * mGravity * Mathf.Pow(time, 2.0f);
        return position;
    }
}
