using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J31–J34: more apps (scene 9), in-game promo, special promo pop-up, open-app button.</summary>
public class PromotionTests : GameTest
{
	const string ConfigUrl = "https://cdn.example/HomeCollection/MNB2/homeCollectionConfig.json";
	const string HomeItem = "{'id':'Android','template':'HC2_MULTI','numberOfButtons':2,'buttons':["
		+ "{'image':'a.png','url':'http://store.example/a','scheme':'com.a','promotionImage':'new.png'},"
		+ "{'image':'b.png','url':'http://store.example/b','scheme':'com.b','promotionImage':''}]}";

	/// <summary>The home collection config with one config item, as the server holds it.</summary>
	static string Config(params string[] items)
	{
		return ("{'defaultConfigId':'Android','imagePath1':'https://cdn.example/b/','imagePathPromotions':'https://cdn.example/p/',"
			+ "'promoImageLanguages':['English'],'imagePathIngamePromoButton':'https://cdn.example/i/','imagePathIngamePromoPopUp':'https://cdn.example/u/',"
			+ "'imagePathSpecialPromoPopUp':'https://cdn.example/s/','imagesVersion':'2','configList':[" + string.Join(",", items) + "]}").Replace('\'', '"');
	}

	void ServeImage(string url, int width)
	{
		Serve(url, "");
		Uri uri = new Uri(url);
		File.WriteAllBytes(Path.Combine(RemoteRoot, uri.Host, uri.AbsolutePath.TrimStart('/')), new Texture2D(width, 2).EncodeToPNG());
	}

	/// <summary>The kept manager (its inspector config from the bundled JSON) and the home's more-apps button.</summary>
	GameObject Start(string bundledItem)
	{
		HomeCollectionConfigAsset asset = ScriptableObject.CreateInstance<HomeCollectionConfigAsset>();
		Assert.True(asset.ImportFromJsonString(Config(bundledItem)));
		Host.Prefabs["HC2_MULTI"] = HomeTemplate;
		GameObject template = Resources.Load<GameObject>("HC2_MULTI");
		GameObject more = null;
		Host.Build(() =>
		{
			HomeCollectionManager manager = Make("HomeCollectionManager", null, typeof(HomeCollectionManager), typeof(DontDestroyObject)).GetComponent<HomeCollectionManager>();
			manager.localConfig = asset;
			manager.Buttons2Prefabs.Add(template);
			more = Make("MoreApps", null, typeof(MoreAppsButton));
		});
		Host.Step();
		return more;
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

	void BuildHomeCollection(int level)
	{
		if (level != 9) return;
		HomeCollection hc = Make("HomeCollection", null, typeof(HomeCollection)).GetComponent<HomeCollection>();
		hc.prefabParentTransform = Make("Grid").transform;
		Make("BackHome", null, typeof(MainButtonHomeCollection));
	}

	HomeCollectionButton[] VisitMoreApps(GameObject more)
	{
		Host.SceneBuilder = BuildHomeCollection;
		more.SendMessage("gotoHomeCollection");
		Host.Run(0.3f);
		Assert.Equal(9, Application.loadedLevel);
		return GameObject.Find("Grid/HC2_MULTI(Clone)").GetComponentsInChildren<HomeCollectionButton>();
	}

	static int Width(Image image) { return image.sprite.texture.width; }

	[Fact]
	public void MoreAppsShowsTheServerButtonsWithImagesAndOpensThem()
	{
		Device.InstalledPackages.Add("com.a");
		Serve(ConfigUrl, Config(HomeItem));
		ServeImage("https://cdn.example/b/a.png", 4);
		ServeImage("https://cdn.example/b/b.png", 6);
		ServeImage("https://cdn.example/p/English/new.png", 3);
		HomeCollectionButton[] buttons = VisitMoreApps(Start(HomeItem.Replace("store.", "old.")));

		Assert.Contains("HomeCollection:com.a:Installed", Events());
		Assert.Contains("HomeCollection:com.b:NotInstalled", Events());
		// Not installed first, the installed app fills the last place.
		Assert.Equal(new[] { "http://store.example/b", "http://store.example/a" }, buttons.Select(b => b.url).ToArray());
		Assert.Equal(6, Width(buttons[0].buttonImage));
		Assert.False(buttons[0].spin.activeSelf);
		Assert.False(buttons[0].promotionImage.enabled);
		Assert.Equal(4, Width(buttons[1].buttonImage));
		Assert.True(buttons[1].promotionImage.enabled);
		Assert.Equal(3, Width(buttons[1].promotionImage));

		buttons[0].gameObject.SendMessage("ButtonPushed");
		buttons[1].gameObject.SendMessage("ButtonPushed");
		Assert.Equal(new[] { "http://store.example/b" }, Host.OpenedUrls);
		Assert.Equal(new[] { "com.a" }, Device.StartedActivities);

		GameObject.Find("BackHome").SendMessage("goToHome");
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("HomeCollectionFirstTime"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OfflineTheCachedConfigAndImagesAreUsed()
	{
		Serve(ConfigUrl, Config(HomeItem));
		ServeImage("https://cdn.example/b/a.png", 4);
		ServeImage("https://cdn.example/b/b.png", 6);
		VisitMoreApps(Start(HomeItem));

		Host.Reset();	// the next start of the app, offline (the data folder stays)
		HomeCollectionButton[] buttons = VisitMoreApps(Start(HomeItem.Replace("store.", "old.")));
		Assert.Equal(new[] { "http://store.example/a", "http://store.example/b" }, buttons.Select(b => b.url).ToArray());
		Assert.Equal(4, Width(buttons[0].buttonImage));
		Assert.Equal(6, Width(buttons[1].buttonImage));
		Assert.Empty(Host.Exceptions);
	}
}
