// Stand-in for Prime31's Google billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). It answers unpaid: a purchase fails, an inventory query finds nothing owned.
// Only a test may pay for the last purchase asked for (PayLastPurchase).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo { }

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

		internal static void PayLastPurchase() => purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = GoogleIAB.lastAsked });
		internal static void RaisePurchaseFailed(string message, int response) => purchaseFailedEvent?.Invoke(message, response);
		internal static void RaiseQueryInventorySucceeded() =>
			queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());

		internal static void ResetState()
		{
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			queryInventorySucceededEvent = null;
		}
	}

	public static class GoogleIAB
	{
		internal static string lastAsked;
		public static void init(string publicKey) { }
		public static void queryInventory(string[] skus) => EngineLoop.Post(GoogleIABManager.RaiseQueryInventorySucceeded);
		public static void purchaseProduct(string sku) => purchaseProduct(sku, "");
		public static void purchaseProduct(string sku, string developerPayload)
		{
			lastAsked = sku;
			EngineLoop.output("[billing] purchase " + sku + ": not paid");
			EngineLoop.Post(() => GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " was not paid", 1));
		}
		/// <summary>
		/// Does nothing here, while the real plug-in consumes the purchase on Google Play so that
		/// it can be bought again.
		/// </summary>
		public static void consumeProduct(string sku) { }
	}
}
