/*
 * Text-only counterpart of the generic menu button: a finger release on the text sets the menu
 * manager's game state to gameStateWhenPressed.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyText : VD_HudText
{
	protected VD_MenuManager menuManager = null;
	
	public GameState gameStateWhenPressed;
	
	override public void Initialize()
	{
		menuManager = VD_MenuManager.Instance;
		
		base.Initialize();
	}
	
    public override void ApplyHudElementEffects()
    {
        base.ApplyHudElementEffects();

        if(this.isElementPressUpAndFingerReleased())
        {
			this.menuManager.SetGameState(gameStateWhenPressed);
        }
    }
}
