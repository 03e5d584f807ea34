/*
 * Drives two child elements, a light and a spark, as one focus highlight. Adding or removing this
 * element registers or unregisters both children with the hud manager. SetFocusPoint places both
 * at the same position and gives them their parameters, and Show, Hide, ForceHide and ForceShow
 * pass straight through to them. Each frame, LateUpdate rewrites the alpha of both children's
 * shared materials: it flickers randomly during the cutscene, fades out when supressAlpha is set,
 * and pulses slowly once finishedCutscene is set.
 */
using UnityEngine;

public class VD_HudFocusPointLightSpark : VD_HudElement
{
	public static VD_HudFocusPointLightSpark Instance;

	Vector3 focusPoint;
	
	public VD_HudLightSparkElement hudLight;
	public VD_HudLightSparkElement spark;
	
	public bool supressAlpha;

	public bool alphaGrowingDown = true;
	
	public bool finishedCutscene;
	
	/// <summary>
	/// Set to true only by ForceHide, and while it is true LateUpdate leaves the materials alone.
	/// Hide keeps it false, so the alpha animation continues while the children shrink.
	/// </summary>
	bool isCompletelyHidden;
	
	VD_GameWorldManager gameWorldManager;
	
	void Awake()
	{
		Instance = this;
	}	
	
	public override void Initialize ()
	{
		base.Initialize ();
		
		gameWorldManager = VD_GameWorldManager.Instance;
	}
	
	public override void Reset ()
	{
		base.Reset();
		ForceHide();
		// Cleared after ForceHide, which returns LateUpdate to the random flicker.
		supressAlpha = false;
	}
	
	public override void OnAddedToHudManager ()
	{
		hudManager.AddHudElement("HudLight");
		hudManager.AddHudElement("HudSpark");
		
		base.OnAddedToHudManager ();
	}
	
	public override void OnRemovedFromHudManager ()
	{
		hudManager.RemoveHudElement("HudLight");
		hudManager.RemoveHudElement("HudSpark");
		
		base.OnRemovedFromHudManager ();
	}
	
	public void SetFocusPoint(Vector2 relativePosition, float zDisplacement, HudAlignment alignment, VD_HudLightSparkElementParameters sparkParameters)
	{
		// The same parameters drive both the light and the spark.
		SetFocusPoint(relativePosition,zDisplacement,alignment,sparkParameters,sparkParameters);
	}
	
	public void SetFocusPoint(Vector2 relativePosition, float zDisplacement, HudAlignment alignment, VD_HudLightSparkElementParameters sparkParameters, VD_HudLightSparkElementParameters lightParameters)
	{		
		hudLight.alignment = alignment;
		spark.alignment = alignment;
		
		zOrder = zDisplacement;
		hudLight.zOrder = zDisplacement;
		// The spark's zOrder is 0.01 below the light's, which gives the two a fixed relative
		// order.
		spark.zOrder = zDisplacement - 0.01f;
		
		hudLight.transform.position = new Vector3(relativePosition.x,relativePosition.y,0);
		hudLight.transform.localScale = Vector3.one;
		
		// Position and unit scale are set on the transform first, and then each child rebuilds its
		// initial and current transforms from them.
		hudLight.RecalculateInitialTransform();
		hudLight.RecalculateTransforms();
		
		spark.transform.position = new Vector3(relativePosition.x,relativePosition.y,0);
		spark.transform.localScale = Vector3.one;
		
		spark.RecalculateInitialTransform();
		spark.RecalculateTransforms();
		
		hudLight.SetParameters(lightParameters);
		spark.SetParameters(sparkParameters);
	}
		
	public void UpdateFocusPosition(Vector2 relativePosition)
	{
		hudLight.CalculateTransforms(Vector3.one, new Vector3(relativePosition.x,relativePosition.y,0));
		spark.CalculateTransforms(Vector3.one, new Vector3(relativePosition.x,relativePosition.y,0));
	}
	
	public override void OnInitializeLevel ()
	{
		base.OnInitializeLevel ();
		ForceHide();
	}
	
	public override void Show ()
	{
		hudLight.Show();
		spark.Show();
		isCompletelyHidden = false;
	}
	
	public override void Hide ()
	{
		hudLight.Hide();
		spark.Hide();
		isCompletelyHidden = false;
	}
	
	public override void ForceHide ()
	{
		hudLight.ForceHide();
		spark.ForceHide();
		isCompletelyHidden = true;
	}

	public void ForceShow()
	{
		hudLight.ForceShow();
		spark.ForceShow();
		isCompletelyHidden = false;
	}
	
	public override void LateUpdate ()
	{	
		if(isAddedToHudManager && !gameWorldManager.IsPaused() && !isCompletelyHidden)
		{
			if (!finishedCutscene)
			{
				// Alpha is read from the light's shared material and written to both children's
				// shared materials, so every renderer using those materials changes too.
				Color color = hudLight.GetComponent<Renderer>().sharedMaterial.GetColor("_Color");
				
				if (!supressAlpha)
				{
					// Adds a random step of up to ±0.3 each frame, clamped to 0.7..1; for example,
					// 0.9 + 0.25 = 1.15 becomes 1.
					color.a += Random.Range(-0.3f,0.3f);
					
					if (color.a < 0.7f)
						color.a = 0.7f;
						
					if (color.a > 1.0f)
						color.a = 1.0f;
				}
				else
				{
					// Fades at 0.85 per second, so starting from 1 it reaches 0 in about 1.2
					// seconds and stays there.
					color.a = color.a - Time.deltaTime*0.85f;
					if (color.a < 0)
						color.a = 0;
				}

				hudLight.GetComponent<Renderer>().sharedMaterials[0].SetColor("_Color", color);
				spark.GetComponent<Renderer>().sharedMaterials[0].SetColor("_Color", color);
			}
			else
			{
				
				
					Color color = hudLight.GetComponent<Renderer>().sharedMaterial.GetColor("_Color");
					
					// Ping-pongs between 0.5 and 1 at 0.25 per second, taking two seconds each
					// way. alphaGrowingDown flips at each bound and keeps its value between
					// frames.
					if (alphaGrowingDown)
					{
						color.a = color.a - Time.deltaTime*0.25f;
						
						if (color.a < 0.5f)
						{
							color.a = 0.5f;
							alphaGrowingDown = false;
						}
					}
					else
					{
						color.a = color.a + Time.deltaTime*0.25f;
	
						if (color.a > 1.0f)
						{
							color.a = 1.0f;
							alphaGrowingDown = true;
						}
					}
					
					hudLight.GetComponent<Renderer>().sharedMaterials[0].SetColor("_Color", color);
					spark.GetComponent<Renderer>().sharedMaterials[0].SetColor("_Color", color);
				
			}
		}
				
		base.LateUpdate ();
	}
}
