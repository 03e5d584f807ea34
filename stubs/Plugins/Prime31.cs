// Stand-in for the Prime31 plug-ins (Google Play in-app billing, Etcetera): billing answers "not paid" unless a test granted the product; alerts go to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased }
		public string productId;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo { }

	public static class GoogleIABManager
	{
#pragma warning disable CS0414 // never raised here: billing is always supported, queries never fail, no purchase awaits verification
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
#pragma warning restore CS0414

		internal static void BillingSupported() => billingSupportedEvent?.Invoke();
		internal static void InventoryQueried(List<GooglePurchase> p, List<GoogleSkuInfo> s) => queryInventorySucceededEvent?.Invoke(p, s);
		internal static void PurchaseSucceeded(GooglePurchase p) => purchaseSucceededEvent?.Invoke(p);
		internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		// Drops every subscriber (a fresh boot in the same process)
		internal static void Clear()
		{
			billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventoryFailedEvent = null; queryInventorySucceededEvent = null;
			purchaseCompleteAwaitingVerificationEvent = null; purchaseSucceededEvent = null; purchaseFailedEvent = null;
		}
	}

	// Events are raised at once, on the caller's thread
	public static class GoogleIAB
	{
		public static void init(string publicKey) => GoogleIABManager.BillingSupported();
		// Reports the granted purchases among skus; no sku details
		public static void queryInventory(string[] skus) =>
			GoogleIABManager.InventoryQueried(skus.Where(GoogleIABStandIn.granted.Contains).Select(Purchase).ToList(), new List<GoogleSkuInfo>());
		// Nothing can be paid here: fails unless a test granted the product
		public static void purchaseProduct(string sku)
		{
			if (GoogleIABStandIn.granted.Contains(sku)) GoogleIABManager.PurchaseSucceeded(Purchase(sku));
			else GoogleIABManager.PurchaseFailed("Purchase failed: no payment (billing stand-in)", 6);
		}
		static GooglePurchase Purchase(string sku) => new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
	}

	// Test-side control of the billing stand-in
	public static class GoogleIABStandIn
	{
		internal static readonly HashSet<string> granted = new HashSet<string>();
		public static void GrantPurchase(string sku) => granted.Add(sku);
		// Forgets grants, the last alert, and every billing event subscriber
		public static void Reset()
		{
			granted.Clear();
			GoogleIABManager.Clear();
			EtceteraAndroid.lastAlert = null;
		}
	}

	public static class EtceteraAndroid
	{
		internal static string lastAlert;
		// "[alert] title: message [button]" of the last alert shown, or null
		public static string LastAlert => lastAlert;

		// no dialog is drawn here, so its theme changes nothing
		public static void setAlertDialogTheme(int theme) { }
		public static void showAlert(string title, string message, string positiveButton)
		{
			lastAlert = "[alert] " + title + ": " + message + " [" + positiveButton + "]";
			Console.WriteLine(lastAlert);
		}
	}
}
