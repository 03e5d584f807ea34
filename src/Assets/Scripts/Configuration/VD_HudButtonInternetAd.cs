/*
 * HUD button that shows an internet ad supplied by the game world manager's ad loader. The first
 * completed tap swaps to the pushed texture, and each later tap opens the ad URL. Update
 * re-applies size, position, alignment and idle texture whenever the loader reports new ad data,
 * and hides the renderer while no ad should be shown.
 */
using UnityEngine;

public class VD_HudButtonInternetAd : VD_HudMenuButton
{
	private VD_GameWorldManager		gameWorldManager;
	private VD_InternetAdLoader		loader;
	private Renderer				lRenderer;

	private int						mTimesTouched;
	
	public override void Initialize ()
	{
		gameWorldManager 		= (VD_GameWorldManager)FindObjectOfType(typeof(VD_GameWorldManager));
		loader					= gameWorldManager.internetAdLoader;
		
		base.Initialize();
		lRenderer = GetComponent<Renderer>();
		// Add a material to put the texture:
		if(lRenderer.sharedMaterial == null)
		{
			// An unlit transparent material is created when none is assigned, so the ad textures
			// always have a material to go on.
			Material mMaterial = new Material(Shader.Find("Unlit/Transparent"));
			lRenderer.sharedMaterial = mMaterial;
		}
	}
	
	public override void Reset ()
	{
		base.Reset ();
		// The tap count restarts here, so after a reset the next tap only swaps the texture again.
		mTimesTouched = 0;
		
		if(loader.HasToShowAdd())
		{
			meshFilter.sharedMesh = normalMesh;
			lRenderer.sharedMaterial.mainTexture = loader.adInfo.textureIdle;
	        if(meshFilter.sharedMesh != null)
	        {
	            meshDimensions = CalculateMeshDimensions();
	            RecalculateHudQuad();
	        }
			UpdateSizes();
		}
	}
	
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects ();
		if(loader.HasToShowAdd() && isElementPressUpAndFingerReleased())
		{
			// Counted only while an ad is shown and when isElementPressUpAndFingerReleased reports
			// a completed press.
			mTimesTouched++;
			if(mTimesTouched == 1)
			{
				// change the texture
				lRenderer.sharedMaterial.mainTexture = loader.adInfo.texturePush;
				if(meshFilter.sharedMesh != null)
		        {
		            meshDimensions = CalculateMeshDimensions();
		            RecalculateHudQuad();
		        }
			}
			else if(mTimesTouched > 1)
			{
				// touch the adds:
				Application.OpenURL(loader.adInfo.adURL);
			}
		}
	}
	
	/// <summary>
	/// The loader's ad size becomes the local scale, so the mesh dimensions computed afterwards
	/// scale with it.
	/// </summary>
	private void UpdateSizes()
	{
		// update local scale (dimensions)
		transform.localScale = new Vector3((float)loader.adInfo.sizeX, (float)loader.adInfo.sizeY, 1.0f);
		transform.position = new Vector3(loader.adInfo.positionX, loader.adInfo.positionY, 0.0f);	
		alignment = loader.adInfo.hudAlignment;
		RecalculateInitialTransform ();
		CalculateMeshDimensions();
		meshFilter.sharedMesh = normalMesh;
		lRenderer.sharedMaterial.mainTexture = loader.adInfo.textureIdle;
		if(normalMesh != null)
		{
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}
	
	public override void Update ()
	{
		base.Update();
		if(loader != null)
		{
			if(loader.IsUpdateNeeded())
			{
				// Cleared before re-applying, so each loader update is handled once.
				loader.NotifyUpdateDone();
				UpdateSizes();
			}
			lRenderer.enabled = loader.HasToShowAdd() && isAddedToHudManager;
		}
		else
		{
			lRenderer.enabled = false;
		}
	}

	protected override Vector2 CalculateMeshDimensions()
	{
	    Vector2 dimensions = Vector2.zero;
	    
	    Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
	    
	    if(mesh != null)
	    {
	        // Mesh extent times scale; e.g. bounds -0.5..0.5 with sizeX 200 gives a width of 200.
	        dimensions.x = Mathf.Abs(mesh.bounds.min.x - mesh.bounds.max.x) * transform.localScale.x;
	        dimensions.y = Mathf.Abs(mesh.bounds.min.y - mesh.bounds.max.y) * transform.localScale.y;
	    }
	    return dimensions;
	}
	
	public override void SetTouched(bool touched)
	{
		// Stores the flag directly instead of calling the base implementation.
		isTouched = touched;
	}
	
	public override void SetSelected(bool selected)
	{
		isSelected = selected;
	}		
}
