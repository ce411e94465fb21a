using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J30: the ads config is read and the game's ad calls reach the ads library stand-in.</summary>
public class AdsTests : GameTest
{
	[Fact]
	public void TheStartReadsTheAdsConfigAndItsCallsReachTheAdsLibrary()
	{
		Serve("http://ads-config.example/MNB2/adsConfiguration_Android.json",
			"{\"timeToShowAds\":\"3.5\",\"numberOfScenesBetweenAds\":\"2\",\"timeBetweenAds\":\"60\",\"interstitialInHome\":\"false\",\"interstitialInBabyCare\":\"true\",\"interstitialInKnit\":\"false\"}");
		Host.Build(() =>
		{
			Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene0));
			Make("Splash", null, typeof(Animator), typeof(Splash));
			Make("ads", null, typeof(StartAds));
		});
		Host.Step();

		ManagerAdvertisements ads = ManagerAdvertisements.Instance;
		Assert.Equal(3.5f, Get(ads, "timeToShowAds"));
		Assert.Equal(2, Get(ads, "numberOfScenesBetweenAds"));
		Assert.Equal(60f, Get(ads, "timeBetweenAds"));
		Assert.Equal(new List<int> { 1, 8 }, Get(ads, "scenesThatNotShowAds"));
		Assert.Contains("loadAdsConfig False", Device.AdsCalls);
		Assert.Contains("stopServingAds", Device.AdsCalls);
		Assert.Equal("cacheInterstitial", Device.AdsCalls.Find(c => c.Contains("Interstitial")));

		// Scene 0 counted one scene; home and knit are excluded; the second counted scene shows the
		// cached interstitial timeToShowAds later, and caches the next.
		StartScene(1);
		StartScene(8);
		StartScene(9);
		Host.Run(3.4f);
		Assert.DoesNotContain("showCachedInterstitial", Device.AdsCalls);
		Host.Run(0.2f);
		Assert.Equal(new[] { "cacheInterstitial", "showCachedInterstitial", "cacheInterstitial" }, Device.AdsCalls.FindAll(c => c.Contains("Interstitial")));
		Assert.Contains("Navigation:AD", Events());

		// Two more counted scenes within timeBetweenAds show nothing; after it, with "all" bought, neither.
		StartScene(9);
		StartScene(9);
		Host.Run(60f);
		PlayerPrefs.SetInt(UIManager.inAppIDAll, 1);
		StartScene(9);
		Host.Run(4f);
		Assert.Single(Device.AdsCalls.FindAll(c => c == "showCachedInterstitial"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheAdsDebugLabelFlashesRedOnAnAdMessage()
	{
		UILabel label = Make("debugAds", null, typeof(UILabel), typeof(debugAds)).GetComponent<UILabel>();
		label.gameObject.SendMessage("cacheIntersital");
		Assert.Equal(Color.red, label.color);
		Host.Run(1.05f);
		Assert.Equal(Color.white, label.color);
	}
}
