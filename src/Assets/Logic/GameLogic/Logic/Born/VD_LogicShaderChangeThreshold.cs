/*
 * Animates a threshold shader on every update. It sets a threshold window that swings on a sine,
 * an added colour that pulses, and two scrolling offsets: _VoidTexture at mVelocityLava, and
 * _SkyTexture and _GrayScaleTexture sharing one offset at mVelocityRoca.
 */
using UnityEngine;

public class VD_LogicShaderChangeThreshold : VD_Logic
{
	public	float		mThresholdPoint;
	public	float		mThresholdDistance;
	public	float		mVelocity;
	public 	float		mVelocityLava;
	private float 		mOffsetLavaX;
	public 	float		mVelocityRoca;
	private float 		mOffsetRocasX;

	
	//Implement Logic Functions
	public override void Initialize ()
	{
		base.Initialize();
	}
	
	//Reset
	public override void Reset ()
	{
		base.Reset();
		
		mOffsetLavaX = 0.0f;
		mOffsetRocasX = 0.0f;
	}
	

	//Update State
	protected override LogicState UpdateState()
	{
		// The centre of t swings by mThresholdDistance around mThresholdPoint minus half the
		// distance. For example, point 0.5 and distance 0.2 put t between 0.2 and 0.6, and the
		// window is t plus or minus 0.1.
		float t = Mathf.Sin( Time.time * mVelocity ) * 	mThresholdDistance	+	mThresholdPoint - mThresholdDistance*0.5f;
		float d = mThresholdDistance / 2.0f;
		
		Color c = new Color(0.2f, 0.1f, 0f, 0f);
		// dist runs from 0 to 2 with a period of pi seconds, so red pulses from 0 to 0.4 and green
		// from 0 to 0.2.
		float dist = Mathf.Sin (Time.time * 2.0f) + 1;
		c.r *= dist;
		c.g *= dist;
		
		GetComponent<Renderer>().material.SetFloat( "_ThresholdMin",		t - d );
		GetComponent<Renderer>().material.SetFloat( "_ThresholdMax",		t + d );
		GetComponent<Renderer>().material.SetFloat( "_ThresholdDif",		mThresholdDistance );

		GetComponent<Renderer>().material.SetColor( "_AddColor",		c );
		
		//LavaEffect
		mOffsetLavaX -= Time.deltaTime * mVelocityLava;
		// Only the negative side wraps, because these offsets only decrease while the velocities
		// are positive.
		if( mOffsetLavaX < 0 )
			mOffsetLavaX++;
		GetComponent<Renderer>().material.SetTextureOffset( "_VoidTexture",	new Vector2( mOffsetLavaX, 0.0f ) );

		//RocasEffect
		mOffsetRocasX -= Time.deltaTime * mVelocityRoca;
		if( mOffsetRocasX < 0 )
			mOffsetRocasX++;
		GetComponent<Renderer>().material.SetTextureOffset( "_SkyTexture",	new Vector2( mOffsetRocasX, 0.0f ) );
		GetComponent<Renderer>().material.SetTextureOffset( "_GrayScaleTexture",	new Vector2( mOffsetRocasX, 0.0f ) );

		return 		currentState;
	}
	
}
