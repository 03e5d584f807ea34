/*
 * Text HUD element that shows the current profile's name. It reads the name from the profile
 * manager when it is added to the HUD and on UpdateText unless doNotLoadText is set. After each
 * text change it re-measures the mesh and rebuilds its HUD quad.
 */
using UnityEngine;

public class VD_HudProfileLabel : VD_HudText {

	protected VD_ProfileManager mProfileManager;

	public override void Initialize () 
	{
		mProfileManager=VD_ProfileManager.Instance;
		base.Initialize();
		ChangeToCurrentLanguageFont();
	}

	public override void OnAddedToHudManager()//prepare the hud element for showing
	{
		base.OnAddedToHudManager();
		SetText(mProfileManager.GetCurrentProfileName());
		meshDimensions = CalculateMeshDimensions();
		RecalculateHudQuad();
	}

	public override void UpdateText()
	{
		if(!doNotLoadText) {
			SetText(mProfileManager.GetCurrentProfileName());
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}

	/// <summary>
	/// Touch colouring takes precedence over selection. Touching applies the active colour.
	/// Releasing falls back to the selected colour, or to the inactive colour if the label was
	/// touched and is not selected. The font and material are applied again before each colour
	/// change.
	/// </summary>
	public override void SetTouched(bool touched)
	{
		if(touched)
		{
			if(!isTouched)
			{
				textMesh.font=textManager.GetSelectedLanguageFont();
				textMesh.GetComponent<Renderer>().material=textManager.GetSelectedLanguageFontMaterial();
				textMesh.GetComponent<Renderer>().material.color=colorWhenActive;
			}
		}else
		{
			if(isSelected)
			{
				textMesh.font=textManager.GetSelectedLanguageFont();
				textMesh.GetComponent<Renderer>().material=textManager.GetSelectedLanguageFontMaterial();
				textMesh.GetComponent<Renderer>().material.color=colorWhenSelected;
			}else if(isTouched){
				textMesh.font=textManager.GetSelectedLanguageFont();
				textMesh.GetComponent<Renderer>().material=textManager.GetSelectedLanguageFontMaterial();
				textMesh.GetComponent<Renderer>().material.color=colorWhenNotActive;
			}
		}
		isTouched=touched;
	}
	
	public override void SetSelected(bool selected)
	{
		// While the label is touched, a selection change only updates the flag, so the touch
		// colour stays until release.
		if(!isTouched)
		{
			if(selected)
			{
				if(!isSelected){
					textMesh.font=textManager.GetSelectedLanguageFont();
					textMesh.GetComponent<Renderer>().material=textManager.GetSelectedLanguageFontMaterial();
					textMesh.GetComponent<Renderer>().material.color=colorWhenSelected;
				}
			}else if(isSelected)
			{
				textMesh.font=textManager.GetSelectedLanguageFont();
				textMesh.GetComponent<Renderer>().material=textManager.GetSelectedLanguageFontMaterial();
				textMesh.GetComponent<Renderer>().material.color=colorWhenNotActive;
			}
		}
		isSelected=selected;
	}	
}
