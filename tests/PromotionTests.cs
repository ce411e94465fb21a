/*
 * Checks the home collection (scene 9), the in-game promo button, the special promo pop-up and the
 * open-app button against configs served by the host. Config assembles the full JSON from
 * fragments written with single quotes. ServeImage makes a PNG of a chosen width available at a
 * URL, so a loaded sprite's width shows which file was used. Boot imports a bundled config into an
 * asset, registers the two-button template and builds a HomeCollectionManager that is not
 * destroyed on load, then steps. VisitMoreApps goes from the home to scene 9 and returns the
 * buttons of the template's clone.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J31–J34: more apps (scene 9), in-game promo, special promo pop-up, open-app button.</summary>
public class PromotionTests : GameTest
{
	/// <summary>
	/// The tests serve the home collection config at this address.
	/// </summary>
	const string ConfigUrl = "https://cdn.example/HomeCollection/MNB2/homeCollectionConfig.json";
	/// <summary>
	/// Two buttons, and only the first names a promotion image.
	/// </summary>
	const string Buttons = "[{'image':'a.png','url':'http://store.example/a','scheme':'com.a','promotionImage':'new.png'},"
		+ "{'image':'b.png','url':'http://store.example/b','scheme':'com.b','promotionImage':''}]";
	const string HomeItem = "{'id':'Android','numberOfButtons':2,'buttons':" + Buttons + "}";
	/// <summary>
	/// This item has no home buttons but turns on both the in-game promo and the special pop-up.
	/// </summary>
	const string PromoItem = "{'id':'Android','numberOfButtons':0,'buttons':[],'ingamePromoActive':true,'ingamePromoButtons':"
		+ "[{'image':'ib.png','popUpImage':'ip.png','url':'http://store.example/x','scheme':'com.x'}],'specialPromoPopUpActive':true,"
		+ "'specialPromoPopUps':[{'image':'sp.png','url':'http://store.example/s','scheme':'com.s'}]}";

	/// <summary>The home collection config with these config items, as the server holds it.</summary>
	static string Config(params string[] items)
	{
		// Quotes are swapped after joining, so the items can also be written with single quotes.
		return ("{'defaultConfigId':'Android','imagePath1':'https://cdn.example/b/','imagePathPromotions':'https://cdn.example/p/',"
			+ "'promoImageLanguages':['English'],'imagePathIngamePromoButton':'https://cdn.example/i/','imagePathIngamePromoPopUp':'https://cdn.example/u/',"
			+ "'imagePathSpecialPromoPopUp':'https://cdn.example/s/','imagesVersion':'2','configList':[" + string.Join(",", items) + "]}").Replace('\'', '"');
	}

	void ServeImage(string url, int width)
	{
		Serve(url, "");
		Uri uri = new Uri(url);
		// Each image is 2 pixels high. Only the width varies, and that width is what the tests
		// read back.
		File.WriteAllBytes(Path.Combine(RemoteRoot, uri.Host, uri.AbsolutePath.TrimStart('/')), new Texture2D(width, 2).EncodeToPNG());
	}

	/// <summary>The kept manager, its inspector config read from the bundled JSON.</summary>
	void Boot(string bundledItem)
	{
		HomeCollectionConfigAsset asset = ScriptableObject.CreateInstance<HomeCollectionConfigAsset>();
		// The bundled config must import, or the test stops here.
		Assert.True(asset.ImportFromJsonString(Config(bundledItem)));
		Host.Prefabs["HC2_MULTI"] = HomeTemplate;
		GameObject template = Resources.Load<GameObject>("HC2_MULTI");
		Host.Build(() =>
		{
			HomeCollectionManager manager = Make("HomeCollectionManager", null, typeof(HomeCollectionManager), typeof(DontDestroyObject)).GetComponent<HomeCollectionManager>();
			manager.localConfig = asset;
			// The template is listed so the manager can lay out two buttons.
			manager.Buttons2Prefabs.Add(template);
		});
		Host.Step();
	}

	/// <summary>The two-button template that the manager lists for 2 buttons.</summary>
	static GameObject HomeTemplate()
	{
		GameObject root = new GameObject("HC2_MULTI", typeof(RectTransform), typeof(ConfigureHomeCollectionPrefab));
		for (int i = 0; i < 2; i++)
		{
			HomeCollectionButton b = Make("Button" + i, root, typeof(Image), typeof(HomeCollectionButton)).GetComponent<HomeCollectionButton>();
			b.buttonImage = b.GetComponent<Image>();
			b.promotionImage = Make("Promo", b.gameObject, typeof(Image)).GetComponent<Image>();
			b.promotionImage.enabled = false;
			b.spin = Make("Spin", b.gameObject);
			root.GetComponent<ConfigureHomeCollectionPrefab>().buttons.Add(b);
		}
		return root;
	}

	static void BuildHomeScenes(int level)
	{
		// Level 1 gets the more-apps button and level 9 gets the grid and back button. Other
		// levels get nothing.
		if (level == 1) Make("MoreApps", null, typeof(MoreAppsButton));
		if (level != 9) return;
		HomeCollection hc = Make("HomeCollection", null, typeof(HomeCollection)).GetComponent<HomeCollection>();
		hc.prefabParentTransform = Make("Grid").transform;
		Make("BackHome", null, typeof(MainButtonHomeCollection));
	}

	/// <summary>From the home, the more-apps button to scene 9; its buttons.</summary>
	static HomeCollectionButton[] VisitMoreApps()
	{
		Host.SceneBuilder = BuildHomeScenes;
		Application.LoadLevel(1);
		Host.Step();
		GameObject.Find("MoreApps").SendMessage("gotoHomeCollection");
		Host.Run(0.3f);
		Assert.Equal(9, Application.loadedLevel);
		return GameObject.Find("Grid/HC2_MULTI(Clone)").GetComponentsInChildren<HomeCollectionButton>();
	}

	static int Width(Image image) { return image.sprite.texture.width; }

	static string[] Urls(HomeCollectionButton[] buttons) { return buttons.Select(b => b.url).ToArray(); }

	[Fact]
	public void MoreAppsShowsTheServerButtonsWithImagesAndOpensThem()
	{
		Device.InstalledPackages.Add("com.a");
		Serve(ConfigUrl, Config(HomeItem));
		ServeImage("https://cdn.example/b/a.png", 4);
		ServeImage("https://cdn.example/b/b.png", 6);
		ServeImage("https://cdn.example/p/English/new.png", 3);
		// The bundled copy points at other store addresses, so the expected store addresses prove
		// the served config was used.
		Boot(HomeItem.Replace("store.", "old."));
		HomeCollectionButton[] buttons = VisitMoreApps();

		Assert.Contains("HomeCollection:com.a:Installed", Events());
		Assert.Contains("HomeCollection:com.b:NotInstalled", Events());
		// Not installed first, the installed app fills the last place.
		Assert.Equal(new[] { "http://store.example/b", "http://store.example/a" }, Urls(buttons));
		// Widths 6 and 4 show that each button loaded its own image, and width 3 shows that only
		// the installed app's promotion image is loaded.
		Assert.Equal(6, Width(buttons[0].buttonImage));
		Assert.False(buttons[0].spin.activeSelf);
		Assert.False(buttons[0].promotionImage.enabled);
		Assert.Equal(4, Width(buttons[1].buttonImage));
		Assert.True(buttons[1].promotionImage.enabled);
		Assert.Equal(3, Width(buttons[1].promotionImage));

		// The app that is not installed opens its store address, while the installed one is
		// started as an activity.
		buttons[0].gameObject.SendMessage("ButtonPushed");
		buttons[1].gameObject.SendMessage("ButtonPushed");
		Assert.Equal(new[] { "http://store.example/b" }, Host.OpenedUrls);
		Assert.Equal(new[] { "com.a" }, Device.StartedActivities);

		GameObject.Find("BackHome").SendMessage("goToHome");
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		// Going back home loads level 1 and stores HomeCollectionFirstTime as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("HomeCollectionFirstTime"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OfflineTheCachedConfigAndImagesAreUsed()
	{
		// The served copy changes one address, so it can be told apart from the bundled one once
		// it is cached.
		Serve(ConfigUrl, Config(HomeItem.Replace("example/a", "example/á")));
		ServeImage("https://cdn.example/b/a.png", 4);
		ServeImage("https://cdn.example/b/b.png", 6);
		Boot(HomeItem);
		VisitMoreApps();

		Host.Reset();	// the next start of the app, offline (the data folder stays)
		Boot(HomeItem.Replace("store.", "old."));
		HomeCollectionButton[] buttons = VisitMoreApps();
		// Offline, the cached config and images win over the bundled copy.
		Assert.Equal(new[] { "http://store.example/á", "http://store.example/b" }, Urls(buttons));
		Assert.Equal(4, Width(buttons[0].buttonImage));
		Assert.Equal(6, Width(buttons[1].buttonImage));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AConfigWithoutADefaultGivesNoneForAnUnknownId()
	{
		HomeCollectionConfigAsset asset = ScriptableObject.CreateInstance<HomeCollectionConfigAsset>();
		// With the default id removed, an unknown id gives null while a listed id is still found.
		Assert.True(asset.ImportFromJsonString(Config(HomeItem).Replace("\"defaultConfigId\":\"Android\",", "")));
		Assert.Null(asset.GetHomeCollectionConfig("AndroidB"));
		Assert.Equal("Android", asset.GetHomeCollectionConfig("Android").id);
	}

	static bool Playing(Component c, string state) { return c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }

	void ServePromos(string item)
	{
		Serve(ConfigUrl, Config(item));
		ServeImage("https://cdn.example/i/ib.png", 5);
		ServeImage("https://cdn.example/u/ip.png", 7);
		ServeImage("https://cdn.example/s/sp.png", 8);
	}

	static void BuildIngamePromo()
	{
		ConfigIngamePromoButton promo = Make("IngamePromo", null, typeof(Animator), typeof(UITexture), typeof(ConfigIngamePromoButton)).GetComponent<ConfigIngamePromoButton>();
		promo.buttonImage = promo.GetComponent<UITexture>();
		promo.popup = Make("PromoPopUp", null, typeof(Animator), typeof(ConfigIngamePromoPopup)).GetComponent<ConfigIngamePromoPopup>();
		promo.popup.animator = promo.popup.GetComponent<Animator>();
		promo.popup.popupButton = Make("Button", promo.popup.gameObject, typeof(UITexture), typeof(PopupPromoButton)).GetComponent<PopupPromoButton>();
		promo.popup.popupButton.buttonImage = promo.popup.popupButton.GetComponent<UITexture>();
		// The pop-up starts inactive and only opens when the promo button is pushed.
		promo.popup.gameObject.SetActive(false);
	}

	[Fact]
	public void IngamePromoShowsInItsScenesAndOpensThePopUpOrTheApp()
	{
		ServePromos(PromoItem);
		Boot(PromoItem);
		Host.SceneBuilder = level => BuildIngamePromo();
		Application.LoadLevel(2);
		Host.Run(0.3f);
		ConfigIngamePromoButton promo = GameObject.Find("IngamePromo").GetComponent<ConfigIngamePromoButton>();
		Assert.True(Playing(promo, "Show"));
		Assert.Equal(5, promo.buttonImage.mainTexture.width);
		Assert.False(promo.popup.gameObject.activeSelf);

		// Pushing the button for an app that is not installed opens the pop-up with its own image
		// (width 7) and logs the button event.
		promo.gameObject.SendMessage("ButtonPushed");
		Assert.True(promo.popup.gameObject.activeSelf);
		Assert.True(Playing(promo.popup, "Show"));
		Assert.Equal(7, promo.popup.popupButton.buttonImage.mainTexture.width);
		Assert.Contains("Navigation:BTN:com.x", Events());
		promo.popup.popupButton.gameObject.SendMessage("ButtonPushed");
		Assert.Equal(new[] { "http://store.example/x" }, Host.OpenedUrls);
		promo.popup.gameObject.SendMessage("HidePopUp");
		Assert.True(Playing(promo.popup, "Hide"));
		promo.popup.gameObject.SendMessage("HideAnimationFinished");
		Assert.False(promo.popup.gameObject.activeSelf);

		// Once the app is installed, pushing starts it and the pop-up stays closed.
		Device.InstalledPackages.Add("com.x");
		promo.gameObject.SendMessage("ButtonPushed");
		Assert.Equal(new[] { "com.x" }, Device.StartedActivities);
		Assert.False(promo.popup.gameObject.activeSelf);

		Application.LoadLevel(1);	// the home is not one of its scenes
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("IngamePromo"));
		// With the in-game promo turned off in the served config, level 3 shows no promo either.
		Serve(ConfigUrl, Config(PromoItem.Replace("'ingamePromoActive':true", "'ingamePromoActive':false")));
		Application.LoadLevel(3);
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("IngamePromo"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpecialPromoShowsOnceItsImageLoadsAndOpensTheAppOrUrl()
	{
		ServePromos(PromoItem);
		Boot(PromoItem);
		ConfigSpecialPromoPopUp popup = null;
		Host.SceneBuilder = level =>
		{
			GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene1));
			Make("logo_padre", root);
			popup = Make("SpecialPromo", root, typeof(Animator), typeof(ConfigSpecialPromoPopUp)).GetComponent<ConfigSpecialPromoPopUp>();
			popup.animator = popup.GetComponent<Animator>();
			popup.popupButton = Make("Button", popup.gameObject, typeof(UITexture), typeof(SpecialPromoButton)).GetComponent<SpecialPromoButton>();
			popup.popupButton.buttonImage = popup.popupButton.GetComponent<UITexture>();
			popup.gameObject.SetActive(false);
			root.GetComponent<UIRootScene1>().specialPromo = popup;
		};
		ManagerPayment.Instance.payments = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();
		ManagerPayment.Instance.savePaymentsParsed();	// the catalogue that the start reads (J1)
		Application.LoadLevel(1);
		Host.Run(0.3f);
		Assert.True(popup.gameObject.activeSelf);
		Assert.True(Playing(popup, "Show"));
		Assert.Equal(8, popup.popupButton.buttonImage.mainTexture.width);
		// The view event is logged exactly once.
		Assert.Single(Events(), "Navigation:CrossPopUp:VIEW:com.s");

		popup.popupButton.gameObject.SendMessage("ButtonPushed");
		Assert.Contains("Navigation:CrossPopUp:CLICK:com.s", Events());
		Assert.Equal(new[] { "http://store.example/s" }, Host.OpenedUrls);
		Device.InstalledPackages.Add("com.s");
		popup.popupButton.gameObject.SendMessage("ButtonPushed");
		Assert.Equal(new[] { "com.s" }, Device.StartedActivities);

		// Hiding the pop-up logs an ignore event. The pop-up only turns inactive after
		// HideAnimationFinished.
		popup.gameObject.SendMessage("HidePopUp");
		Assert.True(Playing(popup, "Hide"));
		Assert.Contains("Navigation:CrossPopUp:IGNORE:com.s", Events());
		popup.gameObject.SendMessage("HideAnimationFinished");
		Host.Run(0.2f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	static void BuildOpenApp()
	{
		ConfigureOpenAPPButton c = Make("OpenApp", null, typeof(UITexture), typeof(BoxCollider), typeof(OpenAppButton), typeof(ConfigureOpenAPPButton)).GetComponent<ConfigureOpenAPPButton>();
		c.buttonTexture = c.GetComponent<UITexture>();
		c.buttonCollider = c.GetComponent<BoxCollider>();
		c.button = c.GetComponent<OpenAppButton>();
	}

	[Fact]
	public void OpenAppButtonShowsInItsScenesAndOpensTheStore()
	{
		// The config shows the button on scene 2 and not on scene 3. Its image is 9 wide.
		Serve("http://content.example/MNB2/OpenAppButtonConfigAndroid.json", "{'openAppButtonImage':'http://content.example/MNB2/open.png',"
			+ "'appTargetAppstoreUrl':'market://details?id=com.o','appTargetUrlScheme':'com.o','scene2':'true','scene3':'false'}".Replace('\'', '"'));
		ServeImage("http://content.example/MNB2/open.png", 9);
		Host.SceneBuilder = level => BuildOpenApp();
		Application.LoadLevel(2);
		Host.Run(0.3f);
		ConfigureOpenAPPButton button = GameObject.Find("OpenApp").GetComponent<ConfigureOpenAPPButton>();
		Assert.Equal(1f, button.buttonTexture.alpha);
		Assert.True(button.buttonCollider.enabled);
		Assert.Equal(9, button.buttonTexture.width);
		button.gameObject.SendMessage("OpenApp");
		Assert.Equal(new[] { "market://details?id=com.o" }, Host.OpenedUrls);

		Application.LoadLevel(3);
		Host.Run(0.3f);
		Assert.Null(GameObject.Find("OpenApp"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheConfigIsPickedBySegmentAndSoftLaunchElseTheDefault()
	{
		// The segment B item also carries soft-launch buttons for English and one timezone.
		string segmentB = "{'id':'AndroidB','numberOfButtons':2,'buttons':" + Buttons.Replace("store.", "b.")
			+ ",'softLaunchLanguage':'English','softLaunchTimezones':['TZ'],'softLaunchNumberOfButtons':2,'softLaunchButtons':" + Buttons.Replace("store.", "soft.") + "}";
		// With the local timezone listed, segment B gets its soft-launch buttons.
		Serve(ConfigUrl, Config(HomeItem, segmentB.Replace("TZ", TimeZoneInfo.Local.Id)));
		AnalyticsManager_old.GetInstance().segment = "B";	// as the start (J1) sets it
		Boot(HomeItem);
		Assert.Equal(new[] { "http://soft.example/a", "http://soft.example/b" }, Urls(VisitMoreApps()));

		// With a timezone that does not match, segment B gets its regular buttons.
		Serve(ConfigUrl, Config(HomeItem, segmentB.Replace("TZ", "Nowhere/Else")));
		Assert.Equal(new[] { "http://b.example/a", "http://b.example/b" }, Urls(VisitMoreApps()));

		// Segment A has no item of its own, so the default id's buttons are shown.
		AnalyticsManager_old.GetInstance().segment = "A";
		Assert.Equal(new[] { "http://store.example/a", "http://store.example/b" }, Urls(VisitMoreApps()));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnImageIsDownloadedAgainOnlyForANewImagesVersion()
	{
		Serve(ConfigUrl, Config(HomeItem));
		ServeImage("https://cdn.example/b/a.png", 4);
		Boot(HomeItem);
		Assert.Equal(4, Width(VisitMoreApps()[0].buttonImage));

		// A new file with the same name is ignored while imagesVersion stays at 2. Raising it to 3
		// loads the new width.
		ServeImage("https://cdn.example/b/a.png", 10);
		Assert.Equal(4, Width(VisitMoreApps()[0].buttonImage));
		Serve(ConfigUrl, Config(HomeItem).Replace("\"imagesVersion\":\"2\"", "\"imagesVersion\":\"3\""));
		Assert.Equal(10, Width(VisitMoreApps()[0].buttonImage));
	}

	[Fact]
	public void OfflineTheOpenAppButtonStaysHidden()
	{
		Host.SceneBuilder = level => BuildOpenApp();
		Application.LoadLevel(2);
		// With nothing served, after 11 s the button is still transparent and its collider is off.
		Host.Run(11f);
		ConfigureOpenAPPButton button = GameObject.Find("OpenApp").GetComponent<ConfigureOpenAPPButton>();
		Assert.Equal(0f, button.buttonTexture.alpha);
		Assert.False(button.buttonCollider.enabled);
		Assert.Empty(Host.Exceptions);
	}
}
