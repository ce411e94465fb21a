// Stands in for Prime31's IAP Combo class IAP (one billing API over Google Play and the App Store).
// The store answers unpaid: product data for the skus asked, every purchase refused, nothing to
// restore. Only a test's own call changes that, through AcceptPurchases and OwnedProducts.
// Answers arrive on a later frame through GoogleIABManager, as the store's answers do. As on
// Android, the product query is an inventory query: it also reports the purchases held.
using System;
using System.Collections.Generic;
using Prime31;

public class IAP
{
	public const string REFUSAL = "Purchase refused: the store stand-in takes no payment";

	// Host-facing: product ids whose purchase a test allows (none by default).
	public static List<string> AcceptPurchases = new List<string>();
	// Host-facing: product ids that the store holds (none by default).
	public static List<string> OwnedProducts = new List<string>();
	// Host-facing: a product's price that a test sets (else "0,99 €").
	public static Dictionary<string, string> Prices = new Dictionary<string, string>();

	// Host-facing: back to a store that refuses everything and owns nothing.
	public static void Reset()
	{
		AcceptPurchases.Clear();
		OwnedProducts.Clear();
		Prices.Clear();
	}

	public static void init(string androidPublicKey)
	{
	}

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		List<IAPProduct> products = new List<IAPProduct>();
		List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
		List<GooglePurchase> purchases = OwnedProducts.ConvertAll(id => new GooglePurchase { productId = id });

		if (androidSkus != null)
		{
			foreach (string sku in androidSkus)
			{
				products.Add(new IAPProduct(sku, sku, Prices.ContainsKey(sku) ? Prices[sku] : "0,99 €"));
				skus.Add(new GoogleSkuInfo());
			}
		}

		GoogleIABManager.Answer(() => {
			GoogleIABManager.InventoryQueried(purchases, skus);
			completionHandler(products);
		});
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		bool accepted = AcceptPurchases.Contains(productId);

		GoogleIABManager.Answer(() => completionHandler(accepted, accepted ? null : REFUSAL));
	}

	public static void restoreCompletedTransactions(Action<string> completionHandler)
	{
		List<string> owned = new List<string>(OwnedProducts);

		GoogleIABManager.Answer(() => {
			foreach (string productId in owned)
			{
				completionHandler(productId);
			}
		});
	}
}
