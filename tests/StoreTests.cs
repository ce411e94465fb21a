/*
 * Exercises the purchase pop-up, purchase restoring and the promotion offer against the scripted
 * IAP layer and locally served URLs. The constructor parses the payments table from a resource,
 * sets statics that launch code would normally set, and registers factories for the PopUpPurchase
 * and popUpInfo prefabs. Each test then builds locks with Lock, opens the store and chooses
 * outcomes through IAP.AcceptPurchases or IAP.OwnedProducts. Results are read from PlayerPrefs
 * keys equal to product ids, from destroyed lock objects, from the info pop-up's label and from
 * recorded events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J27 store, J28 restoring purchases, J29 promotion offer, on the billing stand-in.</summary>
public class StoreTests : GameTest
{
	/// <summary>
	/// Each id is both the billing product and the PlayerPrefs key that the tests expect set to 1
	/// after a purchase or restore.
	/// </summary>
	const string Rubia = "com.elvetec.mynewbaby2.rubia", Negra = "com.elvetec.mynewbaby2.negra", All = "com.elvetec.mynewbaby2.all";
	/// <summary>
	/// Compared with the label of the info pop-up that a purchase ends in.
	/// </summary>
	const string Done = "Thank you! Your purchase is complete.", Failed = "The purchase could not be completed.";

	public StoreTests()
	{
		ManagerPayment payments = ManagerPayment.Instance;
		payments.payments = JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("FilePayments/paymentsA").text);
		// The table has to be assigned before savePaymentsParsed is called, since that call works
		// on it.
		payments.savePaymentsParsed();
		payments.storeInternetCheckMode = InternetCheckMode.URL; // as initPayments sets it on Android
		UIManager.inAppIDAll = All; // as the launch's UIManager.Awake sets it
		// The factory builds a fresh hierarchy on every instantiation, with the child names and
		// fields the pop-up script uses.
		Host.Prefabs["PopUpPurchase"] = PopUpPurchasePrefab;
		Host.Prefabs["popUpInfo"] = () =>
		{
			GameObject info = Make("popUpInfo", null, typeof(popUpInfo));
			info.tag = "popUpInfo";
			Make("text", Make("popUp", info), typeof(UILabel));
			return info;
		};
	}

	static GameObject PopUpPurchasePrefab()
	{
		GameObject pop = Make("PopUpPurchase");
		pop.tag = "popUpPurchase";
		GameObject popUp = Make("popUp", pop);
		Make("StoreText", popUp, typeof(UILabel));
		Make("restoreText", popUp, typeof(UILabel));
		PopUpPurchase script = pop.AddComponent<PopUpPurchase>();
		// Both individual slots are built, but the first test expects btnPurchaseIndividual2 to be
		// gone once the store opens.
		script.btnPurchaseIndividual = BuyButton(pop, "buyIndividualProduct", "priceIndividual");
		script.btnPurchaseIndividual2 = BuyButton(pop, "buyIndividualProduct2", "priceIndividual");
		script.btnPurchaseAll = BuyButton(pop, "buyPurchaseAllProduct", "priceAll");
		Make("imagenTextAll", script.btnPurchaseAll, typeof(UI2DSprite));
		script.spinIndividual = Make("spin", pop);
		script.spinIndividual2 = Make("spin", pop);
		script.spinPurchaseAll = Make("spin", pop);
		script.spinRestore = Make("spin", pop);
		return pop;
	}

	/// <summary>A buy button whose click sends its method to the pop-up, off until the products are in.</summary>
	static GameObject BuyButton(GameObject pop, string method, string priceLabel)
	{
		GameObject button = Make(method, pop, typeof(BoxCollider), typeof(UIButtonMessage));
		// The buy button starts unclickable; the first test expects it enabled once the prices
		// have loaded.
		button.GetComponent<BoxCollider>().enabled = false;
		button.GetComponent<UIButtonMessage>().target = pop;
		button.GetComponent<UIButtonMessage>().functionName = method;
		Make(priceLabel, button, typeof(UILabel));
		Make("descriptionTextIndividual", button, typeof(UILabel));
		Make("spin", Make("imagen_circular", button, typeof(UITexture)));
		return button;
	}

	/// <summary>A lock over the mother's name: its payment key is "mother_nombre".</summary>
	static GameObject Lock(string mother, string name, Type script)
	{
		// Builds the hierarchy mother/nombre/name; the offline test climbs two parents from the
		// lock to get back to the mother object.
		GameObject nombre = Make("nombre", Make(mother), typeof(UI2DSprite));
		return Make(name, nombre, typeof(BoxCollider), typeof(UIAnchor), script);
	}

	void Online()
	{
		// Answers the URL that the connectivity check asks for in URL mode; tests that skip this
		// call see the store as offline.
		Serve("http://www.google.com/index.html", "ok");
	}

	void ServeImage(string url, int width)
	{
		Serve(url, "");
		Uri uri = new Uri(url);
		// The URL answers with an empty body, while a PNG of the given width and 4 pixels high is
		// written under RemoteRoot/host/path; the tests then check the downloaded texture's width.
		File.WriteAllBytes(Path.Combine(RemoteRoot, uri.Host, uri.AbsolutePath.TrimStart('/')), new Texture2D(width, 4).EncodeToPNG());
	}

	static string Text(GameObject parent, string path)
	{
		return parent.transform.FindChild(path).GetComponent<UILabel>().text;
	}

	static string Info()
	{
		// Reads the label of the popUpInfo found by its tag; it throws if no info pop-up is open.
		return Text(GameObject.FindWithTag("popUpInfo"), "popUp/text");
	}

	static void Click(GameObject button)
	{
		UICamera.Notify(button, "OnClick", null);
	}

	[Fact]
	public void ALockOpensTheStoreWithPricesAndAnAcceptedPurchaseUnlocksItsItems()
	{
		Online();
		ServeImage("http://content.example/MNB2/" + Rubia + ".png", 8);
		IAP.Prices[All] = "4,99 €";
		GameObject shopButton = null, rubia = null, negra = null;
		Host.Build(() =>
		{
			Make("UI Root", null, typeof(UIRoot), typeof(UIManager));
			rubia = Lock("Rubia", "purchaseBtn", typeof(PurchaseItem));
			negra = Lock("Negra", "purcharse", typeof(PurchaseItemHome));
			shopButton = Make("btnShop", null, typeof(UIButtonMessage), typeof(TargetPurchaseButtom));
			shopButton.GetComponent<UIButtonMessage>().functionName = "showStore";
		});
		Click(shopButton);
		// The 0.2 seconds let the pop-up appear and fill its prices, image and descriptions.
		Host.Run(0.2f);

		PopUpPurchase pop = Object.FindObjectOfType<PopUpPurchase>();
		Assert.Equal("0,99 €", Text(pop.btnPurchaseIndividual, "priceIndividual"));
		Assert.Equal(Rubia, Text(pop.btnPurchaseIndividual, "descriptionTextIndividual"));
		Assert.Equal("4,99 €", Text(pop.btnPurchaseAll, "priceAll"));
		Assert.Equal(8, pop.btnPurchaseIndividual.transform.FindChild("imagen_circular").GetComponent<UITexture>().mainTexture.width);
		Assert.True(pop.btnPurchaseIndividual2 == null);
		Assert.True(pop.btnPurchaseIndividual.GetComponent<BoxCollider>().enabled);

		// Listing the id makes the next purchase of it succeed; without it, as in the offline
		// test, the purchase fails with a Cancel event.
		IAP.AcceptPurchases.Add(Rubia);
		Click(pop.btnPurchaseIndividual);
		Host.Run(1f);

		Assert.Equal(1, PlayerPrefs.GetInt(Rubia));
		// Unity's overloaded == reports a destroyed object as null, which is why these checks use
		// == null rather than Assert.Null.
		Assert.True(rubia == null);
		Assert.False(negra == null);
		Assert.True(pop == null);
		Assert.Equal(Done, Info());
		Assert.Contains("Purchase:Ok:" + Rubia, Events());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OfflineOrRefusedTheStoreUnlocksNothing()
	{
		GameObject root = null, mother = null;
		Host.Build(() =>
		{
			root = Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene1));
			mother = Lock("Rubia", "purcharse", typeof(PurchaseItemHome)).transform.parent.parent.gameObject;
		});
		root.SendMessage("SelectMom", mother);
		Host.Run(0.2f);
		// Without Online the store is not opened and only the no-connection info shows.
		Assert.Equal("No internet connection.", Info());
		Assert.True(Object.FindObjectOfType<PopUpPurchase>() == null);

		GameObject.FindWithTag("popUpInfo").SendMessage("touchConfirm");
		// Confirming the info and waiting 0.6 seconds lets it close before the second attempt.
		Host.Run(0.6f);
		Online();
		root.SendMessage("SelectMom", mother);
		Host.Run(0.2f);
		Click(Object.FindObjectOfType<PopUpPurchase>().btnPurchaseIndividual);
		// Rubia is not listed in AcceptPurchases, so this purchase fails and the lock stays in
		// place.
		Host.Step();

		Assert.Equal(Failed, Info());
		Assert.False(PlayerPrefs.HasKey(Rubia));
		Assert.False(mother.transform.FindChild("nombre/purcharse") == null);
		Assert.Contains("Purchase:Cancel:" + Rubia, Events());
	}

	[Fact]
	public void BuyingAllRemovesEveryLockAndStopsTheBanner()
	{
		Online();
		GameObject shop = null, rubia = null, negra = null;
		Host.Build(() =>
		{
			Make("UI Root", null, typeof(UIRoot), typeof(UIManager));
			rubia = Lock("Rubia", "purchaseBtn", typeof(PurchaseItem));
			negra = Lock("Negra", "purcharse", typeof(PurchaseItemHome));
			shop = Make("all", null, typeof(PurchaseItemShop));
		});
		shop.SendMessage("showStore");
		Host.Run(0.2f);
		IAP.AcceptPurchases.Add(All);
		Click(Object.FindObjectOfType<PopUpPurchase>().btnPurchaseAll);
		Host.Step();

		Assert.Equal(1, PlayerPrefs.GetInt(All));
		// Buying All also destroys the shop item itself, not only the locks.
		Assert.True(rubia == null && negra == null && shop == null);
		Assert.Contains("stopServingAds", Device.AdsCalls);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OwnedProductsAreRestoredAndTheirLocksGo()
	{
		GameObject rubia = null, restore = null;
		// Negra is owned before the scene is built, so the restore that runs within the first 0.1
		// seconds writes its key and disables the restore button.
		IAP.OwnedProducts.Add(Negra);
		Host.Build(() =>
		{
			Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene1));
			rubia = Lock("Rubia", "purcharse", typeof(PurchaseItemHome));
			restore = Make("btnRestore", null, typeof(BoxCollider), typeof(UI2DSprite), typeof(UIButtonMessage), typeof(RestoreButton));
			restore.GetComponent<RestoreButton>().text = Make("text", restore);
		});
		Host.Run(0.1f);
		Assert.False(restore.GetComponent<BoxCollider>().enabled || restore.GetComponent<UIButtonMessage>().enabled);

		Assert.Equal(1, PlayerPrefs.GetInt(Negra));
		Assert.False(PlayerPrefs.HasKey(Rubia));
		GameObject negra = null;
		// This Negra lock is built after Negra's key has already been written.
		Host.Build(() => negra = Lock("Negra", "purcharse", typeof(PurchaseItemHome)));

		IAP.OwnedProducts.Add(Rubia);
		// Instantiates the registered PopUpPurchase prefab under UI Root and triggers
		// restorePurchases directly, without opening the store.
		NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("PopUpPurchase") as GameObject).SendMessage("restorePurchases");
		Host.Step();

		Assert.Equal(1, PlayerPrefs.GetInt(Rubia));
		Assert.True(rubia == null && negra == null);
		Assert.Equal(Done, Info());
	}

	const string PromoConfig = "http://promo-config.example/PromotionImage_Android.json", PromoImage = "http://promo-config.example/offer.png";

	/// <summary>
	/// Set by Home's builder, so it is only valid after Home has run.
	/// </summary>
	GameObject offer;

	void Home()
	{
		ServeImage(PromoImage, 16);
		// The config JSON names the offer image and the product id the offer sells.
		Serve(PromoConfig, "{\"url\":\"" + PromoImage + "\",\"id\":\"" + All + "\"}");
		Host.Build(() =>
		{
			Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene1));
			ManagerJsonPromotionImage promo = Make("promo", null, typeof(ManagerJsonPromotionImage)).GetComponent<ManagerJsonPromotionImage>();
			promo.fill = Make("fill");
			promo.button = offer = Make("offer", null, typeof(UITexture), typeof(Animator), typeof(PurchaseProomotionImage), typeof(UIButtonMessage));
			offer.GetComponent<PurchaseProomotionImage>().fill = promo.fill;
			offer.GetComponent<UIButtonMessage>().functionName = "purchaseId";
			promo.fill.SetActive(false);
			offer.SetActive(false);
		});
		// The 2.2 seconds cover fetching the config and the image and showing the offer.
		Host.Run(2.2f);
	}

	[Fact]
	public void TheOfferShowsForAnUnboughtProductAndBuysItThroughTheStore()
	{
		GameObject rubia = null;
		Host.Build(() => rubia = Lock("Rubia", "purcharse", typeof(PurchaseItemHome)));
		Home();

		Assert.True(offer.activeSelf && GameObject.Find("fill").activeSelf);
		Assert.Equal(16, offer.GetComponent<UITexture>().mainTexture.width);
		Assert.True(offer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Do_In"));
		Assert.Contains("Navigation:OFFER:" + All, Events());

		IAP.AcceptPurchases.Add(All);
		Click(offer);
		Host.Step();

		Assert.Equal(1, PlayerPrefs.GetInt(All));
		Assert.True(rubia == null);
		Assert.False(offer.activeSelf);
		Assert.Equal(Done, Info());
	}

	[Fact]
	public void NoOfferForABoughtProduct()
	{
		// All is marked as already bought before the home builds, so the offer must stay hidden
		// and log no OFFER event.
		PlayerPrefs.SetInt(All, 1);
		Home();
		Assert.False(offer.activeSelf);
		Assert.DoesNotContain("Navigation:OFFER:" + All, Events());
	}
}
