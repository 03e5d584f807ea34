/*
 * Each frame, tints the shared material of every direct child's MeshRenderer to black with
 * alphaToGive as alpha; Reset picks a random sprite frame.
 */
using UnityEngine;

public class VD_ApplyMaterialChanges : VD_Logic {
	private VD_GraphicsSpriteWithMultipleAtlas sprite;
	public float alphaToGive = 0.5f;
	
	public override void Initialize ()
	{
		base.Initialize ();
		sprite = GetComponent<VD_GraphicsSpriteWithMultipleAtlas> ();
	}
	
	public override void Reset ()
	{
		base.Reset ();
		sprite.SetRandomFrame();	
	}
	
	public override void Update ()
	{
		if(!IsInitialized())
			return;
		
		base.Update ();

		for (int i = 0; i < transform.GetChildCount (); i++) {
			MeshRenderer lRenderer = transform.GetChild(i).GetComponent<MeshRenderer>();
			if (lRenderer != null){
				// This is a shared material, so every object using it gets the same tint.
				lRenderer.sharedMaterial.SetColor("_Color", new Color(0.0f,0.0f,0.0f,alphaToGive));
			}
		}
	}
}
