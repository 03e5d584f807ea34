/*
 * A button that starts the in-app purchase process on release, but only while the full application
 * has not been purchased. Here base initialisation runs before the managers are fetched.
 */
using UnityEngine;

public class VD_HudButtonPurchaseFull : VD_HudButtonWithText
{
	private bool canMakePayments;
	private bool alreadyPurchased;

	private VD_InAppPurchaseManager inAppPurchaseManager;
	private VD_MenuManager menuManager;
	public VD_HudButtonPurchaseFull() : base()
	{
		
	}

	public override void Initialize()
	{	
		base.Initialize();
		this.menuManager = VD_MenuManager.Instance;
		this.inAppPurchaseManager = VD_InAppPurchaseManager.Instance;
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		if (this.isElementPressUpAndFingerReleased() && !this.inAppPurchaseManager.HasPurchasedFullApplication())
		{
			this.inAppPurchaseManager.StartPurchaseProcess();
		}
	}

}
