/*
 * Button that loads mLevelToLoad behind a black loading screen. A release starts the fade and sets
 * hasBeenActivated, and Update calls LoadLevel once the loading screen reports opaque.
 */
using UnityEngine;

public class VD_HudMenuButtonLoadLevel : VD_HudButton
{
	protected VD_GameWorldManager mWorldManager = null;
	protected VD_TextManager mTextManager = null;

    private VD_HudLoading hudLoading = null;

	public string mLevelToLoad;
    private bool hasBeenActivated = false;
	
	public override void Initialize()
	{
		base.Initialize();
	
		this.mWorldManager = VD_GameWorldManager.Instance;
		this.mTextManager = VD_TextManager.Instance;
        this.hudLoading = VD_HudLoading.Instance;
    }
    	
    public override void ApplyHudElementEffects()
    {
        base.ApplyHudElementEffects();

        // The hasBeenActivated guard ignores further releases while the fade is in progress.
        if(this.isElementPressUpAndFingerReleased() && !hasBeenActivated)
        {
            hudLoading.SetColor(LoadingColor.Black);
            hudLoading.Show(true, true);

            hasBeenActivated = true;
        }
    }

    public override void Update()
    { 
        base.Update();

        if(hasBeenActivated && hudLoading.IsOpaque())
        {
            // Cleared before loading so the load is requested only once.
            this.hasBeenActivated = false;
            this.mWorldManager.LoadLevel(this.mLevelToLoad, true);
        }
    }
}
