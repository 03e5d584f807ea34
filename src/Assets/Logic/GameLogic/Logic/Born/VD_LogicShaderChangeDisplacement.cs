/*
 * Scrolls the _NoiseTex offset of this renderer's material on every update, x down and y up at the
 * movement factors per second, keeping both within 0 to 1.
 */
using UnityEngine;

public class VD_LogicShaderChangeDisplacement : VD_Logic
{
	Vector2		mCounter;

	public	float		mMovementFactorX;
	public	float		mMovementFactorY;


	    
	//Implement Logic Functions
	public override void Initialize ()
	{
		base.Initialize();
	}
	
	//Reset
	public override void Reset ()
	{
		base.Reset();
		
		mCounter = Vector2.zero;
		}
	

	//Update State
	protected override LogicState UpdateState()
	{
		mCounter.x -= Time.deltaTime * mMovementFactorX;
		mCounter.y += Time.deltaTime * mMovementFactorY;
		
		// A single step of one wraps the value, so x = -0.02 becomes 0.98. This only lands back in
		// range while each frame moves less than 1.
		if( mCounter.x < 0 )
		mCounter.x ++;
		
		if( mCounter.x > 1 )
		mCounter.x --;
		
				
		if( mCounter.y < 0 )
		mCounter.y ++;
		
		if( mCounter.y > 1 )
		mCounter.y --;
		
		
		GetComponent<Renderer>().material.SetTextureOffset( "_NoiseTex",	mCounter );
		
		return 		currentState;
	}
	
}
