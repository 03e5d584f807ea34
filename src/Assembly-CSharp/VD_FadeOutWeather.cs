using UnityEngine;
using System.Collections.Generic;

public class VD_FadeOutWeather: VD_LogicBornTrigger {
	public List<AnimatedUV> fogsToFade;
	public float fadeOutSpeed = 1.0f;
	
	private float startAlpha;
	private float currentAlpha = 1.0f;
	private float resetAlpha = 1.0f;
	
	public bool fadeOut = false;
	
	public VD_LightningBolt lightingbolt;
	
	private bool mIsActive = false;

	public override void Initialize() {
        base.Initialize();
		if (fadeOut) {
			currentAlpha = 1.0f;
			resetAlpha = 1.0f;
		} else {
			currentAlpha = 0.0f;
			resetAlpha = 0.0f;
		}
	}
	
	/// <summary>
	/// The saved reset alpha is the end of whichever fade the saved state implies. With fadeOut,
	/// Activated saves 0 and anything else saves 1; without fadeOut it is the reverse.
	/// </summary>
	public override void SaveState() {
		if (fadeOut) {
			if (currentState == LogicState.Activated) {
				resetAlpha = 0.0f;
			} else {
				resetAlpha = 1.0f;
			}
		} else {
			if (currentState == LogicState.Activated) {
				resetAlpha = 1.0f;
			} else {
				resetAlpha = 0.0f;
			}
		}
	}
	
	public void LateReset() {
        base.Reset();
		
		currentAlpha = resetAlpha;
		
		// mIsActive records whether the fog objects count as enabled, so each fade toggles them
		// only once.
		mIsActive = currentAlpha > 0 ? true : false;
		
		for(int i = 0; i < fogsToFade.Count; ++i) {
			if (fogsToFade[i] != null) {
				fogsToFade[i].SetAlpha(currentAlpha);
			}
		}
	}
	
	private void UpdateFadeOut() {
		// Alpha is clamped at 0. Example: fadeOutSpeed 1 at 60 fps takes about 60 updates to go
		// from 1 to 0.
		currentAlpha -= fadeOutSpeed * Time.deltaTime;
		if (currentAlpha < 0.0f) {
			currentAlpha = 0.0f;
			
			if (lightingbolt != null) {
				lightingbolt.Disable();	
			}
			
			if (mIsActive) {
				for(int i = 0; i < fogsToFade.Count; ++i) {
					if (fogsToFade[i] != null) {
						fogsToFade[i].gameObject.SetActive(false);
					}
				}
				mIsActive = false;
			}
		}
	}
	
	private void UpdateFadeIn() {
		currentAlpha += fadeOutSpeed * Time.deltaTime;
		if (!mIsActive) {
			mIsActive = true;
			for(int i = 0; i < fogsToFade.Count; ++i) {
				if (fogsToFade[i] != null) {
					fogsToFade[i].gameObject.SetActive(true);
				}
			}
		}
		// Alpha is clamped at 1. The lightning comes back only once the fog is fully opaque.
		if (currentAlpha > 1.0) {
			currentAlpha = 1.0f;
			
			if (lightingbolt != null) {
				lightingbolt.Enable();	
			}
		}
	}
	
	public override void OnUpdateActivated(){
	    base.OnUpdateActivated();
        if (fadeOut) {
			UpdateFadeOut();
		} else {
			UpdateFadeIn();
		}
	}
	
	/// <summary>
	/// While deactivated the fade runs backwards. It holds still while the Born is dying or
	/// teleporting in, so the weather stays where it was.
	/// </summary>
	public override void OnUpdateDisactivated() {
		base.OnUpdateDisactivated();
		if(gameWorldManager.GetBorn().GetCurrentState() != LogicState.Die && gameWorldManager.GetBorn().GetCurrentState() != LogicState.TeleportAppear && gameWorldManager.GetBorn().GetCurrentState() != LogicState.TeleportAppearStart){
			//La form de born esta muerta, no queremos que cambie la meteo mientras
			//Por lo que cuando esta muerta y se carga el nivel la metoe estaria caben fiooo
			//asi cuando se lo luego el born sigue muerto y la meteo sigue por donde estava. Pero si el born se resucita, queremos que siga la logica
			//osea que el oningun estado vuelva a como estava
			if (fadeOut) {
				UpdateFadeIn();
			} else {
				UpdateFadeOut();
			}
		}
	}
	
	public override void UpdateLogic() {
		base.UpdateLogic();
		
		// Alpha is pushed to every fog on each update, whether or not it changed.
		for(int i = 0; i < fogsToFade.Count; ++i) {
			if (fogsToFade[i] != null) {
				fogsToFade[i].SetAlpha(currentAlpha);
			}
		}
	}
}
