/*
 * Draws a darkened overlay with an opening around a focus point, made of this object's renderer
 * plus four child quads, and animates its scale between minScale and maxScale. SetFocusPoint picks
 * the materials, alpha, scale range and speed, and places the element. Show starts the transition,
 * and LateUpdate then moves currentScale toward 0 while showing or toward 1 while hiding. A scale
 * of 1 counts as hidden, so LateUpdate then turns every renderer off. Once the element is fully
 * shown, an optional torch effect pulses its scale, and Instance holds the object that last ran
 * Awake.
 */
using UnityEngine;

public class VD_HudFocusPointDarkness : VD_HudElementTextured
{
	public static VD_HudFocusPointDarkness Instance;

	Vector3 focusPoint;
	
	Vector2 currentRelativePosition;
	
	bool isHiding;
	
	/// <summary>
	/// Transition parameter: 0 is minScale (fully shown) and 1 is maxScale (hidden).
	/// HasFinishedShowing and LateUpdate compare it exactly to 0 and 1, which works because both
	/// directions clamp to those values.
	/// </summary>
	float currentScale;
	Vector3 minScale;
	Vector3 maxScale;
	
	bool initialTransition;
	
	public Material fullDarknessMaterial;
	public Material translucidMaterial;	
	public Material sidesFullDarknessMaterial;
	public Material sidesTranslucidMaterial;
	/// <summary>
	/// Refers to whichever sides material SetFocusPoint chose, so the alpha change can reach the
	/// side quads.
	/// </summary>
	Material sidesMaterial;
	GameObject sides1;
	GameObject sides2;
	GameObject sides3;
	GameObject sides4;
	
	float transitionSpeed = 1.0f;
	
	VD_GameWorldManager gameWorldManager;
	
	bool TorchEffect;
	
	void Awake()
	{
		Instance = this;
	}	
	
	public override void Initialize ()
	{
		transitionSpeed = 1.0f;	
		initialTransition = false;
		currentRelativePosition = Vector2.zero;
		
		// Renderers stay off until Show turns them on.
		DisableAllRenderers();
		
		gameWorldManager = VD_GameWorldManager.Instance;
		
		// Each of the four children must exist under these names, because FindChild returns null
		// otherwise and the .gameObject access then throws.
		sides1 = transform.FindChild("BlackQuad1").gameObject;
		sides2 = transform.FindChild("BlackQuad2").gameObject;
		sides3 = transform.FindChild("BlackQuad3").gameObject;
		sides4 = transform.FindChild("BlackQuad4").gameObject;
		
		base.Initialize();
	}
	
	public override void RecalculateTransforms()
	{
		CalculateTransforms(Vector3.one, currentRelativePosition);
		
		RecalculateHudQuad();
		
		UpdateFocusPosition(currentRelativePosition);
	}
	
	public void SetFocusPoint(DarknessType type, Vector2 relativePosition, float zDisplacement, HudAlignment a, float speed, bool initialTransition, Vector3 minScale, Vector3 maxScale, float alpha, bool DoTorchEffect)
	{
		// Any type other than the two listed falls back to the full-darkness materials.
		switch(type)
		{
			case DarknessType.FullDarkness:
			{
				GetComponent<Renderer>().material = fullDarknessMaterial;
				
				sides1.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				sides2.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				sides3.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				sides4.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				
				sidesMaterial = sidesFullDarknessMaterial;
			}break;
			
			case DarknessType.Translucid:
			{
				GetComponent<Renderer>().material = translucidMaterial;
				
				sides1.GetComponent<Renderer>().material = sidesTranslucidMaterial;
				sides2.GetComponent<Renderer>().material = sidesTranslucidMaterial;
				sides3.GetComponent<Renderer>().material = sidesTranslucidMaterial;
				sides4.GetComponent<Renderer>().material = sidesTranslucidMaterial;
				
				sidesMaterial = sidesTranslucidMaterial;
			}break;
			
			default:
			{
				GetComponent<Renderer>().material = fullDarknessMaterial;
				
				sides1.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				sides2.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				sides3.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				sides4.GetComponent<Renderer>().material = sidesFullDarknessMaterial;
				
				sidesMaterial = sidesFullDarknessMaterial;
			}break;
		}
		
		// Alpha is applied after the material swap and keeps the new material's RGB. The sides get
		// the same RGB and alpha so all five quads match.
		Color color =  GetComponent<Renderer>().material.GetColor("_Color");
		GetComponent<Renderer>().material.SetColor("_Color", new Color(color.r,color.g,color.b,alpha));
		sidesMaterial.SetColor("_Color", new Color(color.r,color.g,color.b,alpha));
		
		this.maxScale = maxScale;
		this.minScale = minScale;
		this.transitionSpeed = speed;
		this.initialTransition = initialTransition;
		this.alignment = a;
		
		zOrder = zDisplacement;
		currentRelativePosition = relativePosition;
		
		// Unlike UpdateFocusPosition, this does not reapply the transition scale.
		CalculateTransforms(Vector3.one, new Vector3(relativePosition.x,relativePosition.y,0));
		
		TorchEffect = DoTorchEffect;
	}
		
	public void UpdateFocusPosition(Vector2 relativePosition)
	{		
		currentRelativePosition = relativePosition;
		
		CalculateTransforms(Vector3.one, new Vector3(relativePosition.x,relativePosition.y,0));
		
		// Reapplies the transition scale from the stored currentScale after repositioning.
		UpdateScale(currentScale);		
	}
	
	public override void OnInitializeLevel ()
	{
		base.OnInitializeLevel ();
		ForceHide();
	}
	
	public override void Reset ()
	{
		base.Reset();
		ForceHide();
	}
	
	public bool HasFinishedShowing()
	{
		// True once the shrink to minScale has finished; the exact comparison works because
		// LateUpdate clamps to 0.
		return currentScale == 0.0f;
	}
			
	void EnableAllRenderers()
	{
		GetComponent<Renderer>().enabled = true;
		
		for(int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).GetComponent<Renderer>().enabled = true;
		}		
	}
	
	void DisableAllRenderers()
	{
		GetComponent<Renderer>().enabled = false;
		
		for(int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).GetComponent<Renderer>().enabled = false;
		}			
	}
	
	public override void Show ()
	{
		// With initialTransition the element starts at maxScale and closes in to minScale;
		// otherwise it appears at minScale at once.
		if (initialTransition)
		{
			currentScale = 1.0f;
		}
		else
		{
			currentScale = 0.0f;
		}
		
		isHiding = false;
		hidden = false;
				
		EnableAllRenderers();
		
		UpdateScale(currentScale);
	}
	
	/// <summary>
	/// Only sets the flag. LateUpdate then grows currentScale to 1 and turns the renderers off.
	/// </summary>
	public override void Hide ()
	{
		isHiding = true;
	}
	
	void UpdateScale(float s)
	{
		// Linear blend: minScale (1,1,1), maxScale (5,5,1) and s = 0.5 give (3,3,1).
		transform.localScale = minScale + (maxScale - minScale) * s;
	}
	
	// the scale is the transition's and the torch's (UpdateScale, LateUpdate), not the initial one
	protected override void SetScale ()
	{
	}
	
	public override void ForceHide ()
	{
		hidden = true;
		// Parks the transition at the hidden end, maxScale, before the renderers are turned off.
		currentScale = 1.0f;
		
		UpdateScale(currentScale);
		
		DisableAllRenderers();
	}
	
	public override void LateUpdate ()
	{	
		
		// Nothing animates while paused or before the element is added to the hud manager, but
		// base.LateUpdate still runs.
		if(isAddedToHudManager && !gameWorldManager.IsPaused())
		{
			if (!hidden && isHiding && currentScale != 1.0f)
			{
				// At transitionSpeed 1, a hide from fully shown takes one second, and any
				// overshoot is clamped to 1.
				currentScale += transitionSpeed * Time.deltaTime;
				
				if (currentScale > 1.0f)
				{
					currentScale = 1.0f;
				
					Disable();
				}
				
				UpdateScale(currentScale);
			}
			else if (!hidden && !isHiding && currentScale != 0.0f)
			{
				currentScale -= transitionSpeed * Time.deltaTime;
				
				if (currentScale < 0.0f)
				{
					currentScale = 0.0f;
				}
				
				UpdateScale(currentScale);
			}
			else if (TorchEffect && !hidden && !isHiding)
			{
				// Only reached once currentScale is 0 and the element is not hiding. The factor
				// runs from 1.0 to 1.4 as sin goes from -1 to 1, with a period of about 4.2
				// seconds (2π/1.5), and it replaces the blended scale with minScale times that
				// factor.
				float scaleFactor = (Mathf.Sin(Time.time * 1.5f)+1)*0.2f + 1;
				transform.localScale = minScale * scaleFactor;
			}
			
			// A scale of 1 always means hidden here, so this ends any hide by marking the element
			// hidden and turning every renderer off.
			if (currentScale == 1.0f)
			{
				hidden = true;
				DisableAllRenderers();
			}
		}
		
		base.LateUpdate ();
	}
}
