/*
 * Handles the Google Play purchase and restore of the full version through the Prime31 billing
 * plugin. Initialize subscribes to the billing events, starts billing and derives a 32-character
 * key from the device identifier. It treats the game as bought when the stored PlayerPrefs marker
 * equals the encrypted "full" text. Update queries the inventory once billing is reported as
 * supported. The inventory and purchase callbacks then enable or withdraw the full version,
 * updating the demo flag, the saved marker, the menu's full-version button and the input lock set
 * by StartPurchaseProcess.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Prime31;

public class VD_InAppPurchaseManager : VD_Manager
{
	/// <summary>
	/// Set in Awake, so it is available as soon as the object exists, before Initialize runs.
	/// </summary>
	public static VD_InAppPurchaseManager	Instance;

	private const string 					fullVersionSKU = "fullversion";
	
	
	private VD_GameWorldManager				gameWorldManager;
	private VD_InputManager					inputManager;
	private VD_HudLoading					hudLoading;
	private VD_ProfileManager				profileManager;
	
	private bool							billingOK = false;
	private bool							purchasedFullVersion;
	private bool							hasBeenActivated;
	/// <summary>
	/// Set in Initialize and cleared after the single inventory query in Update.
	/// </summary>
	private bool							mHasToQueryOnceInitialized;

	private string 							encryptionKey = string.Empty;

	
	private void Awake()
	{
		Instance = this;
	}
	
	public override void Initialize()
	{
		base.Initialize();
		gameWorldManager = VD_GameWorldManager.Instance;
		profileManager = VD_ProfileManager.Instance;

		inputManager = VD_InputManager.Instance;
		hudLoading = VD_HudLoading.Instance;
		

		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

		InitializeBilling ();

		encryptionKey = GetExactCharacterLengthString(SystemInfo.deviceUniqueIdentifier, 32);

		mHasToQueryOnceInitialized = true;
		string lPurchased = PlayerPrefs.GetString ("nihifull", string.Empty);
		// A missing marker, or one saved with a different key, leaves purchasedFullVersion false
		// until the inventory query reports a purchase.
		if (lPurchased != string.Empty && profileManager.Encrypt ("full", encryptionKey) == lPurchased) {
			if (gameWorldManager.debugging) Debug.Log ("Full game detected");
			gameWorldManager.isDemo = false;
			purchasedFullVersion = true;
		}
	}

	private string GetExactCharacterLengthString(string baseString, int desiredLength)
	{
		// A null or empty base becomes a random digit from 1 to 9; shorter strings are padded with
		// '0', longer ones are cut. Example: "abc" with length 5 gives "abc00".
		if(baseString == null || baseString.Length == 0)
		{
			baseString = UnityEngine.Random.Range(1, 10).ToString();
		}
		
		if(baseString.Length < desiredLength)
		{
			for(int i = 0, len = desiredLength - baseString.Length; i < len; i++)
				baseString += "0";
		}
		else if(baseString.Length > desiredLength)
		{
			baseString = baseString.Substring(0, desiredLength);
		}
		
		return baseString;
	}
	
	public void StartPurchaseProcess()
	{
		// Input stays disabled until a purchase success or failure callback turns it back on.
		inputManager.SetInputEnabled(false);
		GoogleIAB.purchaseProduct(fullVersionSKU);
	}
	

	private void InitializeBilling()
	{
		// key used to verify purchases locally
		GoogleIAB.init ("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
	}

	private void billingSupportedEvent()
	{
		billingOK = true;
		if (gameWorldManager.debugging) Debug.Log ("billing is supported");
	}

	private void billingNotSupportedEvent( string error )
	{
		billingOK = false;
		if (gameWorldManager.debugging) Debug.Log ("Error initializing billing: " + error);
	}

	private void QueryInventory()
	{
		string[] skus = new string[] { fullVersionSKU };
		GoogleIAB.queryInventory( skus );
	}

	private void queryInventoryFailedEvent( string err )
	{
		if (gameWorldManager.debugging) Debug.Log ("Error retrieving inventory: " + err);
	}

	private void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		int found = 0;
		
		if (purchases.Count > 0) {
			for (int i = 0; i < purchases.Count; i++) {
				// Counts purchases of the full-version SKU in the Purchased state; other products
				// are ignored.
				if (purchases[i].productId == fullVersionSKU && purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
					found++;
				} 	
			}
		}

		// Only a change is acted on. A found purchase not yet recorded is restored without
		// touching input, and a recorded one missing from the inventory is withdrawn.
		if (found > 0) {
			if (!purchasedFullVersion) {
				EnableFullVersionActions (false);
			}
		} else {
			if (purchasedFullVersion) {
				DisableFullVersion ();
			}
		}
	}
	
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		if (gameWorldManager.debugging) Debug.Log ("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if (gameWorldManager.debugging) Debug.Log ("You just bought: " + purchase.productId + " (" + purchase.purchaseState + ")" );
		if (purchase.productId == fullVersionSKU)
		{
			EnableFullVersionActions (true);
		}
		else
		{
			// fatal error!
			if (gameWorldManager.debugging) Debug.Log ("Error! Item ID unknown.");
			// An unexpected product id is not granted; the activity indicator stops, an alert
			// shows the id and input is re-enabled.
			Handheld.StopActivityIndicator ();
			EtceteraAndroid.setAlertDialogTheme(4);
			EtceteraAndroid.showAlert ("Fatal error!", "Product fatal error! Please contact us on support@game-studio.example telling us the product error code: '" + purchase.productId + "' (err06)", "Close");
			inputManager.SetInputEnabled (true);			
		}
		
	}
	
	private void purchaseFailedEvent( string err, int response )
	{
		if (gameWorldManager.debugging) Debug.Log ("Error purchasing. Error code: " + err + ", response: " + response);
		Handheld.StopActivityIndicator ();
		// A cancel by the user ends silently, while any other failure shows an alert; input is
		// re-enabled in both cases.
		if (err.Contains ("User canceled")) {
			// just a lil message
			if (gameWorldManager.debugging) Debug.Log ("User canceled purchase");
		} else {
			// error message
			if (gameWorldManager.debugging) Debug.Log ("There has been an error with your purchase");
			EtceteraAndroid.setAlertDialogTheme(4);
			EtceteraAndroid.showAlert ("Error", "Oops! There has been an error with your purchase. Try again! (err05)", "Close");			
		}
		inputManager.SetInputEnabled (true);
	}
	
	private void DisableFullVersion()
	{
		PlayerPrefs.SetString ("nihifull", "cancelled");
		purchasedFullVersion = false;
		gameWorldManager.isDemo = true;
		// On the menu, the full-version button is shown again.
		if (Application.loadedLevelName == "Menu") {
			VD_HudManager lhudManager = VD_HudManager.Instance;
			lhudManager.AddHudElement("FullVersionButton");
		}
	}
	
	// processes a successful purchase or restore
	private void EnableFullVersionActions (bool aPurchased)
	{
		// Rebuilds the key if Initialize has not filled it yet, so the marker is encrypted with a
		// key built the same way as the one Initialize checks against.
		if(encryptionKey.Length < 32)
		{
			encryptionKey = GetExactCharacterLengthString(SystemInfo.deviceUniqueIdentifier, 32);	
		}
		
		PlayerPrefs.SetString ("nihifull", profileManager.Encrypt ("full", encryptionKey));
		// Written to disk at once so the unlock is kept even if the app closes.
		PlayerPrefs.Save();
		purchasedFullVersion = true;
		gameWorldManager.isDemo = false;
		// Only a direct purchase re-enables input and stops the indicator; a restore from the
		// inventory query never locked them.
		if (aPurchased) {
			inputManager.SetInputEnabled (true);
			Handheld.StopActivityIndicator ();
		}

		if (Application.loadedLevelName == "Menu") {
			VD_HudManager lhudManager = VD_HudManager.Instance;
			lhudManager.RemoveHudElement("FullVersionButton");
		}
		else if (Application.loadedLevelName == "EndDemoCutScene")
		{
			// In the end-of-demo scene, play resumes at normal speed, sound stops and a black
			// loading screen is shown; hasBeenActivated lets Update leave for the menu once that
			// screen is opaque.
			Time.timeScale = 1.0f;
			VD_AudioManager.Instance.StopAllVoiceAndFx();
			hudLoading.SetColor (LoadingColor.Black);
			hudLoading.Show (true, true);
			hasBeenActivated = true;
			// fade out song
			gameWorldManager.FadeOutSong();
			// make sure it is unlocked:
			profileManager.UpdateSelectedProfileLevel(204, true);
		}
		EtceteraAndroid.setAlertDialogTheme(4);
		if (aPurchased) {
			EtceteraAndroid.showAlert ("Activated Full Version!", "You have purchased the full app! Thanks!", "Close");
		} else {
			EtceteraAndroid.showAlert ("Activated Full Version!", "You already had purchased the full app in the past, Thanks!", "Close");
		}
	}
	
	public bool HasPurchasedFullApplication()
	{
		return purchasedFullVersion;
	}
	
	void Update()
	{
		// Waits until the loading screen fully covers the scene before hiding the focus-point
		// HUDs, saving and loading the menu.
		if(hasBeenActivated && hudLoading.IsOpaque())
		{
			hasBeenActivated = false;
// Both objects are found by name and used without null checks, so they must exist in the scene
// loaded at that moment.
VD_HudFocusPointDarkness mhud1 = (VD_HudFocusPointDarkness)GameObject.Find("HudFocusPointDarkness").GetComponent(typeof(VD_HudFocusPointDarkness));
mhud1.ForceHide();
VD_HudFocusPointLightSpark mhud2 = (VD_HudFocusPointLightSpark)GameObject.Find("HudFocusPointLightSpark").GetComponent(typeof(VD_HudFocusPointLightSpark));
mhud2.ForceHide();
			// check color unlocking event
			profileManager.CheckColorEventsClearedLevelsAndGetColors();
			profileManager.SaveGame();
			gameWorldManager.LoadLevel("Menu", true, GameState.MainMenu);
		}
		
		// Runs once, on the first frame where billing has been reported as supported.
		if (billingOK && mHasToQueryOnceInitialized)
		{
			mHasToQueryOnceInitialized = false;
			QueryInventory();
		}
	}
}
