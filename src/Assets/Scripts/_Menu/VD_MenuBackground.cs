/*
 * Controls a tree of menu background renderers. Each instance finds its direct children that carry
 * the same component during Initialize, then forwards every visibility, alpha, depth and fade call
 * down that tree recursively. Alpha is stored as a percentage and reapplied every LateUpdate:
 * backgrounds marked for only challenge mode or only normal mode are cross-faded using the
 * challenge button's current alpha and capped by maxAlpha. LateUpdate can also rescale the object
 * with the current game size and pin it to the camera's x and y. Initialize must run before any
 * other call, since every recursive method walks the children array it builds.
 */
using UnityEngine;

public class VD_MenuBackground : VD_Logic
{
	/// <summary>
	/// Holds only direct children that have a VD_MenuBackground; deeper descendants are reached
	/// through those children's own arrays.
	/// </summary>
	private VD_MenuBackground[] menuBackgrounds;
	
	private VD_GameCamera gameCamera;
		
	public bool isLastBackground;
	/// <summary>
	/// Offset added to the z passed to SetLastBackgroundsZ when this object is a last background.
	/// </summary>
	public float relativePosWhenSetZ;
	
	/// <summary>
	/// Last clamped alpha from SetAlphaToThisBackground; LateUpdate multiplies it into the alpha it
	/// displays.
	/// </summary>
	private float currentAlphaPerc;
	
	public bool showInChallenge = true;
	public bool showInNormal = true; 
	private VD_HudButtonChallengeMode challengeModeButton;
	
	public string colorToSet = "_Color";
	public bool useSharedMaterial = true;
	
	public bool syncScaleWithScreenSize;
	/// <summary>
	/// Local scale per unit of the basic game size in x and y, with z kept as an absolute value;
	/// set once in Initialize.
	/// </summary>
	private Vector3 initialLocalScaleUnit;
	
	public float maxAlpha = 0.5f;
	public bool isTVModeBackground;
	
	private BackgroundMoving backgroundMoving;
	
	public bool followCamera;
	
	//----------------------------------------
	public override void	Initialize()
	{
		base.Initialize();	
		
		// We must create the array
		int numGOsClassedWithVDMenuBackground = 0;
		// The first pass counts qualifying children so the array can be sized exactly; the second
		// pass fills it in the same child order.
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).GetComponent<VD_MenuBackground>() != null)
				numGOsClassedWithVDMenuBackground++;
		
		menuBackgrounds = new VD_MenuBackground[numGOsClassedWithVDMenuBackground];
		backgroundMoving = GetComponent<BackgroundMoving>();
		// We must fill that array.
		numGOsClassedWithVDMenuBackground = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			VD_MenuBackground bg = transform.GetChild(i).GetComponent<VD_MenuBackground>();;
			if (bg != null)
			{
				menuBackgrounds[numGOsClassedWithVDMenuBackground] = bg;
				numGOsClassedWithVDMenuBackground++;
			}
		}
		
		challengeModeButton = VD_HudButtonChallengeMode.Instance;
		
		// Example: a local x scale of 20 with a basic game width of 10 stores 2, so a current game
		// width of 12 later gives a scale of 24 in LateUpdate.
		initialLocalScaleUnit = new Vector3(transform.localScale.x / VD_ConfigurationManager.GetInstance().GetBasicGameSize().x, transform.localScale.y / VD_ConfigurationManager.GetInstance().GetBasicGameSize().y, transform.localScale.z); 
		
		gameCamera = VD_GameCamera.Instance;
	}
	
	/// <summary>
	/// With useSharedMaterial, color changes reach every renderer sharing the asset; otherwise
	/// Renderer.material gives this renderer its own instance.
	/// </summary>
	private Material GetUsedMaterial()
	{
		if (useSharedMaterial)
			return GetComponent<Renderer>().sharedMaterial;
		else
			return GetComponent<Renderer>().material;
	}
	
	public void PreReset()
	{
		SetInvisible();
	}
	
	//----------------------------------------
	public virtual void FadeIn()
	{
		// At this level nothing touches the renderer or alpha; the call only reaches children,
		// where subclasses can add behaviour.
		for (int i = 0; i < menuBackgrounds.Length; i++)
		{
			menuBackgrounds[i].FadeIn();
		}
	}
	//----------------------------------------
	public virtual void FadeOut()
	{
		for (int i = 0; i < menuBackgrounds.Length; i++)
		{			
			menuBackgrounds[i].FadeOut();
		}
	}
	
	//----------------------------------------
	public void SetLastBackgroundsZ(float z)
	{
		// Example: z of -5 and relativePosWhenSetZ of 0.5 put a last background at -4.5; other
		// backgrounds keep their z but still pass z on to their children.
		if (isLastBackground)
			transform.position = new Vector3(transform.position.x, transform.position.y, z + relativePosWhenSetZ);
		
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].SetLastBackgroundsZ(z);
	}
	
	//----------------------------------------
	// Each change of alpha must be done here
	private void SetAlphaToThisBackground(float perc)
	{		
		// Clamp the param
		perc = Mathf.Clamp01(perc);
		
		// Stored even when the material lacks the color property, so LateUpdate still has a value
		// to scale.
		currentAlphaPerc = perc;
		
		if (GetUsedMaterial().HasProperty(colorToSet))
		{			
			Color original = GetUsedMaterial().GetColor(colorToSet);				
			GetUsedMaterial().SetColor(colorToSet, new Color(original.r, original.g, original.b, perc));
		}
	}
	//----------------------------------------
	// Sets the alpha for all the backgrounds
	public void SetAllAlphaPerc(float perc)
	{
		// Objects without a renderer still pass the value on to their children, which clamp it
		// themselves.
		if (GetComponent<Renderer>() != null)
			SetAlphaToThisBackground(perc);
		
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].SetAllAlphaPerc(perc);
	}
	
	//----------------------------------------
	// Sets the alpha for all the background that are last backgrounds
	public void SetLastBackgroundsAlphaPerc(float perc)
	{
		perc = Mathf.Clamp01(perc);
		
		if (GetComponent<Renderer>() != null && isLastBackground)
			SetAlphaToThisBackground(perc);
		
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].SetLastBackgroundsAlphaPerc(perc);
	}
	//----------------------------------------
	// Sets the alpha for all the background that are NOT last backgrounds
	public void SetNonLastBackgroundsAlphaPerc(float perc)
	{
		perc = Mathf.Clamp01(perc);
		
		if (GetComponent<Renderer>() != null && isLastBackground == false)
			SetAlphaToThisBackground(perc);
		
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].SetNonLastBackgroundsAlphaPerc(perc);
	}
	//----------------------------------------
	public void MakeLastBackgroundsVisible()
	{
		// Only enables renderers; unlike SetVisible, it does not resume the moving component.
		if (GetComponent<Renderer>() != null && isLastBackground)
			GetComponent<Renderer>().enabled = CheckIfHasToShowInCurrentMode();
		
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].MakeLastBackgroundsVisible();
	}
	
	//----------------------------------------
	public virtual void SetVisible()
	{
		if (GetComponent<Renderer>() != null)
			GetComponent<Renderer>().enabled = CheckIfHasToShowInCurrentMode();		
		
		// Resumes the moving component's updates; SetInvisible halts them before hiding.
		if (backgroundMoving != null)
			backgroundMoving.SetNoNeedToUpdate(false);
		
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].SetVisible();
	}
	//----------------------------------------
	public virtual void SetInvisible()
	{
		if (backgroundMoving != null)
			backgroundMoving.SetNoNeedToUpdate(true);
		
		if (GetComponent<Renderer>() != null)
			GetComponent<Renderer>().enabled = false;
					
		for (int i = 0; i < menuBackgrounds.Length; i++)
			menuBackgrounds[i].SetInvisible();
	}
	//----------------------------------------
	public bool IsVisible()
	{
		// Reflects only this object's renderer, not its children.
		return GetComponent<Renderer>() != null && GetComponent<Renderer>().enabled == true;
	}
	//----------------------------------------
	public bool IsFading()
	{
		// Always returns false, since no fade state is kept here.
		return false;
	}
	//----------------------------------------
	//
	//							LOGIC METHODS
	//
	//----------------------------------------
	public override void LateUpdate()
	{
		base.LateUpdate();
		
		// TV-mode backgrounds skip the cross-fade and keep the alpha last set through
		// SetAlphaToThisBackground.
		if (!isTVModeBackground)
		{
			if (challengeModeButton != null)
			{
				// Challenge-only objects show currentAlphaPerc × challenge alpha × maxAlpha, and
				// normal-only objects show the complement. Example: 1, 0.25 and 0.5 give 0.125 and
				// 0.375. Objects with both flags equal keep their alpha as set.
				if (showInChallenge == true && showInNormal == false && GetComponent<Renderer>() != null && GetUsedMaterial() != null)
				{
					Color original = GetUsedMaterial().GetColor(colorToSet);				
					GetUsedMaterial().SetColor(colorToSet, new Color(original.r, original.g, original.b, currentAlphaPerc * challengeModeButton.GetCurrentChallengeModeAlpha() * maxAlpha));
				}
				if (showInChallenge == false && showInNormal == true && GetComponent<Renderer>() != null && GetUsedMaterial() != null)
				{
					Color original = GetUsedMaterial().GetColor(colorToSet);				
					GetUsedMaterial().SetColor(colorToSet, new Color(original.r, original.g, original.b, currentAlphaPerc * (1.0f - challengeModeButton.GetCurrentChallengeModeAlpha()) * maxAlpha));
				}
			}
			else
			{
				// Without the challenge button, both kinds use currentAlphaPerc × maxAlpha, so 0.8
				// with the default 0.5 shows 0.4.
				if (showInChallenge == true && showInNormal == false && GetComponent<Renderer>() != null && GetUsedMaterial() != null)
				{
					Color original = GetUsedMaterial().GetColor(colorToSet);				
					GetUsedMaterial().SetColor(colorToSet, new Color(original.r, original.g, original.b, currentAlphaPerc * maxAlpha));
				}
				if (showInChallenge == false && showInNormal == true && GetComponent<Renderer>() != null && GetUsedMaterial() != null)
				{
					Color original = GetUsedMaterial().GetColor(colorToSet);				
					GetUsedMaterial().SetColor(colorToSet, new Color(original.r, original.g, original.b, currentAlphaPerc * maxAlpha));
				}
			}
		}
		
		if (syncScaleWithScreenSize)
		{
			transform.localScale = new Vector3(initialLocalScaleUnit.x * VD_ConfigurationManager.GetInstance().GetGameSize().x, initialLocalScaleUnit.y * VD_ConfigurationManager.GetInstance().GetGameSize().y, transform.localScale.z);
		}
		
		if (followCamera)
		{
			// Copies the camera's x and y each frame while keeping this object's own depth.
			transform.position = new Vector3(gameCamera.transform.position.x, gameCamera.transform.position.y, transform.position.z);
		}
	}
	
	//----------------------------------------
	private bool CheckIfHasToShowInCurrentMode()
	{
		// Always returns true, so SetVisible and MakeLastBackgroundsVisible enable every renderer
		// they reach.
		return true;
	}
}
