/*
 * Animates a two-layer scrolling material: each logic update drifts two texture offsets at slowly
 * randomised speeds and flashes an additive color in timed spark cycles. Reset seeds speeds,
 * tilings and timers, and Initialize fixes the depth at zPosition. While the brush manager reports
 * painting on magenta, speed drift and spark timing pause. In that state scrolling is sped up by a
 * factor that eases toward magentaSpeedFactor, and the color pulses with a sine of game time. All
 * changes go to the renderer's own material instance.
 */
using UnityEngine;

public class VD_MenuBackgroundMagenta : VD_MenuBackground
{
	public bool restrictMovementToNegX;
	
	/// <summary>
	/// Fraction of its own value a speed may change by per frame; 0.01 allows at most ±0.5% per
	/// frame.
	/// </summary>
	public float moveSpeedVariancePerc = 0.01f;
	
	public float sparkTime = 0.2f;
	public float nonSparkTime = 1.0f;
		
	public float sparkTimeVariance = 0.1f;
	public float nonSparkTimeVariance = 0.5f;
	public float randomSparkAmount = 0.05f;
	public float cyclicSparkAmount = 0.05f;
	public float cyclicFadeInTimePerc = 0.2f;
	
	/// <summary>
	/// Chance, checked on each sparking update, to restart the spark with a newly drawn length.
	/// </summary>
	public float resparkChance = 0.01f;
	
	public ColorMode maxColorMode;
	
	public float initSpeed = 0.1f;
	public float maxSpeed = 100f;
	/// <summary>
	/// Nonzero speeds below this magnitude are pushed up to it by CorrectSpeed; a speed of exactly
	/// zero stays zero.
	/// </summary>
	public float minSpeed = 0.05f;
	public float magentaSpeedFactor = 3f;
	public float zPosition = -7f;
	
	public float magentaTransitionSpeed = 2f;
	
	private Vector2 currentOffset1;
	private Vector2 currentOffset2;
	
	private float currentSparkTime;
	private float currentTime;
	private bool sparking;
	
	private float currentMoveSpeed1X;
	private float currentMoveSpeed1Y;
	private float currentMoveSpeed2X;
	private float currentMoveSpeed2Y;
		
	// From 1 to MagentaSpeedFactor and vice-versa.
	private float targetMagentaFactor;
	private float currentMagentaFactor;
	
	public float tiling1 = 6f;
	public float tiling2 = 8f;
	
	/// <summary>
	/// colorBase is the resting additive color; maxColor, scaled by the spark percentage, is added
	/// to or subtracted from it according to maxColorMode.
	/// </summary>
	public Color colorBase = Color.black;
	public Color maxColor = new Color(0.3176f, 0.0f, 0.6666f);
	
	private VD_BrushManager brushManager;
		
	//----------------------------------------
	//
	//							PUBLIC METHODS
	//
	//----------------------------------------
	// Use this for initialization
	public override void Initialize()
	{		
		base.Initialize();
		
		brushManager = VD_BrushManager.Instance;
		
		// Make sure that z is well set
		transform.position = new Vector3(transform.position.x, transform.position.y, zPosition);
	}
	
	//----------------------------------------
	
	public override void Reset()
	{
		base.Reset();
		
		targetMagentaFactor = 1;
		currentMagentaFactor = 1;
		
		sparking = false;
		currentTime = 0f;
		// The spark length is sparkTime plus up to sparkTimeVariance, so 0.2 to 0.3 s with the
		// defaults.
		currentSparkTime = sparkTime + Random.value * sparkTimeVariance;
		
		currentOffset1 = Vector2.zero;
		currentOffset2 = Vector2.zero;
		
		// Renderer.material gives this object its own material copy, so tilings and offsets set
		// here do not affect other objects.
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(tiling1, tiling1));
		GetComponent<Renderer>().material.SetTextureScale("_MainTex2", new Vector2(tiling2, tiling2));
		
		// In range (-initSpeed, initSpeed)
		if (!restrictMovementToNegX)
		{
			currentMoveSpeed1X = (-1f + 2f * Random.value) * initSpeed;
			currentMoveSpeed1Y = (-1f + 2f * Random.value) * initSpeed;		
			currentMoveSpeed2X = (-1f + 2f * Random.value) * initSpeed;
			currentMoveSpeed2Y = (-1f + 2f * Random.value) * initSpeed;		
		}
		else
		{
			// Restricted mode only allows non-negative x speeds, in [0, initSpeed), with no y
			// motion.
			currentMoveSpeed1X = (1f * Random.value) * initSpeed;
			currentMoveSpeed1Y = 0f;
			currentMoveSpeed2X = (1f * Random.value) * initSpeed;
			currentMoveSpeed2Y = 0f;
		}
		
		// Reads brushManager, which Initialize sets, so Initialize must come before Reset.
		UpdateTextureOffset();
	}
	
	//----------------------------------------
	
	protected override LogicState UpdateState()
	{		
		UpdateTextureOffset();
		
		UpdateSparking();
		
		// Returns currentState unchanged, so updating never changes the logic state here.
		return currentState;
	}
	
	//----------------------------------------
	private float CorrectSpeed(float s)
	{
		// Example with the defaults: 150 becomes 100, -0.01 becomes -0.05, and exactly 0 passes
		// through unchanged because neither sign branch matches.
		s = Mathf.Min(maxSpeed, s);
		s = Mathf.Max(-maxSpeed, s);
				
		if (Mathf.Abs(s) < minSpeed)
		{	
			if (s < 0)
				s = -minSpeed;
			else if (s > 0)
				s = minSpeed;
		}
		
		return s;
	}
	
	//----------------------------------------
	// We will change a bit the speed each frame, until the speed passes some value, so we exchange it
	private void UpdateTextureOffset()
	{
		// Update factorToWork
		if (brushManager.HasPaintedOnMagenta())
		{
			targetMagentaFactor = magentaSpeedFactor;
		}
		else
		{			
			targetMagentaFactor = 1;
		}
		// Moves by magentaTransitionSpeed per second and stops exactly on the target; going from 1
		// to 3 at speed 2 takes one second.
		if (currentMagentaFactor != targetMagentaFactor)
		{
			if (currentMagentaFactor < targetMagentaFactor)
			{
				currentMagentaFactor += Time.deltaTime * magentaTransitionSpeed;	
				if (currentMagentaFactor >= targetMagentaFactor)
					currentMagentaFactor = targetMagentaFactor;
			}
			else if (currentMagentaFactor > targetMagentaFactor)
			{
				currentMagentaFactor -= Time.deltaTime * magentaTransitionSpeed;	
				if (currentMagentaFactor <= targetMagentaFactor)
					currentMagentaFactor = targetMagentaFactor;
			}
		}
		
		// Speeds only drift when not painting on magenta. Each speed gets a random relative nudge
		// in [-perc/2, perc/2] of itself and is then clamped by CorrectSpeed.
		if (!brushManager.HasPaintedOnMagenta())
		{
			if (!restrictMovementToNegX)
			{
				currentMoveSpeed1X = CorrectSpeed(((0.5f - Random.value)) * currentMoveSpeed1X * moveSpeedVariancePerc + currentMoveSpeed1X);
				currentMoveSpeed1Y = CorrectSpeed(((0.5f - Random.value)) * currentMoveSpeed1Y * moveSpeedVariancePerc + currentMoveSpeed1Y);				
				currentMoveSpeed2X = CorrectSpeed(((0.5f - Random.value)) * currentMoveSpeed2X * moveSpeedVariancePerc + currentMoveSpeed2X);
				currentMoveSpeed2Y = CorrectSpeed(((0.5f - Random.value)) * currentMoveSpeed2Y * moveSpeedVariancePerc + currentMoveSpeed2Y);				
			}
			else
			{
				currentMoveSpeed1X = CorrectSpeed(((0.5f - Random.value)) * currentMoveSpeed1X * moveSpeedVariancePerc + currentMoveSpeed1X);
				currentMoveSpeed1Y = 0f;			
				currentMoveSpeed2X = CorrectSpeed(((0.5f - Random.value)) * currentMoveSpeed2X * moveSpeedVariancePerc + currentMoveSpeed2X);
				currentMoveSpeed2Y = 0f;
			}
		}
			
		
		// The material receives the offset from before this frame's step, so what is displayed
		// trails the stored value by one frame.
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", currentOffset1);
		currentOffset1 = new Vector2(currentOffset1.x + Time.deltaTime * currentMoveSpeed1X * currentMagentaFactor, 
									 currentOffset1.y + Time.deltaTime * currentMoveSpeed1Y * currentMagentaFactor);
		// Wraps each axis by one unit per frame: 0.98 plus 0.05 gives 1.03, which becomes 0.03.
		if (currentOffset1.x > 1f)
		{
			currentOffset1 = new Vector2(currentOffset1.x - 1f, currentOffset1.y);
		}
		else if (currentOffset1.x < 0f)
		{
			currentOffset1 = new Vector2(currentOffset1.x + 1f, currentOffset1.y);
		}
		
		if (currentOffset1.y > 1f)
		{
			currentOffset1 = new Vector2(currentOffset1.x, currentOffset1.y - 1f);
		}
		else if (currentOffset1.y < 0f)
		{
			currentOffset1 = new Vector2(currentOffset1.x, currentOffset1.y + 1f);
		}
		
		
		
		// The second layer follows the same step and wrap, using its own speeds.
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex2", currentOffset2);
		currentOffset2 = new Vector2(currentOffset2.x + Time.deltaTime * currentMoveSpeed2X * currentMagentaFactor, 
									 currentOffset2.y + Time.deltaTime * currentMoveSpeed2Y * currentMagentaFactor);
		
		if (currentOffset2.x > 1f)
		{
			currentOffset2 = new Vector2(currentOffset2.x - 1f, currentOffset2.y);
		}
		else if (currentOffset2.x < 0f)
		{
			currentOffset2 = new Vector2(currentOffset2.x + 1f, currentOffset2.y);
		}
		
		if (currentOffset2.y > 1f)
		{
			currentOffset2 = new Vector2(currentOffset2.x, currentOffset2.y - 1f);
		}
		else if (currentOffset2.y < 0f)
		{
			currentOffset2 = new Vector2(currentOffset2.x, currentOffset2.y + 1f);
		}
	}
	
	//----------------------------------------
	private void UpdateSparking()
	{
		// The timer keeps advancing while painting on magenta, so once painting stops the current
		// phase usually ends on the next update.
		currentTime += Time.deltaTime;
		
		if (!brushManager.HasPaintedOnMagenta())
		{
			// If the sparking, the Lighting will be added
			if (sparking)
			{
				// Percentage of lighting added (while going up and down, if we pass the midpoint of the sparking time)			
				float sparkingPerc = Mathf.Abs(currentSparkTime - currentTime) / currentSparkTime;
				
				// sparkingPerc falls from 1 at the start of a spark to 0 at its end. During the
				// first cyclicFadeInTimePerc of the spark, the cyclic share falls from full to 0;
				// after that it rises as 1 − sparkingPerc. Example: spark 0.2 s, fade 0.2, cyclic
				// 0.05, random 0.05, at 0.1 s: 0.5 × 0.05 plus up to 0.05, then halved, gives
				// 0.0125 to 0.0375.
				float addColorPerc;
				
				// We are in the fade-in part of the sparking time
				if (currentTime < (cyclicFadeInTimePerc * currentSparkTime))
				{					
					float cyclicSparkingPerc = Mathf.Abs(cyclicFadeInTimePerc * currentSparkTime - currentTime) / (cyclicFadeInTimePerc *currentSparkTime);
					addColorPerc = (cyclicSparkingPerc) * cyclicSparkAmount + Random.value * randomSparkAmount;
				}
				else
				{
					addColorPerc = (1f - sparkingPerc) * cyclicSparkAmount + Random.value * randomSparkAmount;
				}
				
				// If we have used the resparking effect, currentSparkTime would be 0
				if (currentSparkTime > 0)
					addColorPerc *= sparkingPerc;
				
				// Applied before the restart and end checks, so the last frame of a spark is still
				// lit.
				SetLightingColor(addColorPerc);
				
				// Resparking chance
				if (Random.value < resparkChance)
				{
					sparking = true; // Already true
					currentTime = 0f; 
					// A restart draws a new length and resets the timer without passing through
					// the base color.
					currentSparkTime = sparkTime + Random.value * sparkTimeVariance;
				}
				
				else if (currentTime >= currentSparkTime)
				{
					sparking = false;
					currentTime = 0f;
					
					SetBaseColor();
				}
			}
			else
			{
				SetBaseColor();
				
				// The idle threshold is redrawn on every update, so it varies from frame to frame
				// between nonSparkTime and nonSparkTime plus nonSparkTimeVariance.
				if (currentTime >= (nonSparkTime + Random.value * nonSparkTimeVariance))
				{
					sparking = true;
					currentSparkTime = sparkTime + Random.value * sparkTimeVariance;
					currentTime = 0f;
				}
			}
		}
		else
		{
			// The sine swings between positive and negative amounts, plus noise; negative amounts
			// darken in Sum mode and lighten in Subtract mode.
			float addColorPerc = Mathf.Sin(Time.time) *  cyclicSparkAmount + Random.value * randomSparkAmount;
			SetLightingColor(addColorPerc);
		}
	}
	
	//----------------------------------------
	
	private void SetBaseColor()
	{
		// Alpha is always written as 1; only the RGB channels carry the additive color.
		GetComponent<Renderer>().material.SetColor("_BackgroundAddColor", new Color(colorBase.r, 
																					     colorBase.g, 
																					     colorBase.b,
																					     1f));
	}
	
	//----------------------------------------
	
	private void SetLightingColor(float addColorPerc)
	{		
		// Example in Sum mode with a black base: maxColor r of 0.3176 at 0.05 gives r of about
		// 0.016. Any other mode leaves the color as it was.
		if (maxColorMode == ColorMode.Sum)
		{		
			GetComponent<Renderer>().material.SetColor("_BackgroundAddColor", new Color(colorBase.r + maxColor.r * addColorPerc, 
					   																	     colorBase.g + maxColor.g * addColorPerc, 
																						     colorBase.b + maxColor.b * addColorPerc,
																						     1f));
		}
		else if (maxColorMode == ColorMode.Subtract)
		{
			GetComponent<Renderer>().material.SetColor("_BackgroundAddColor", new Color(colorBase.r - maxColor.r * addColorPerc, 
					   																	     colorBase.g - maxColor.g * addColorPerc, 
																						     colorBase.b - maxColor.b * addColorPerc,
																						     1f));
		}
	}
}
