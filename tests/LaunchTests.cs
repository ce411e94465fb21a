/*
 * Runs the splash scene and checks where the payments catalogue comes from and that the home,
 * level 1, loads afterwards. Launch builds the UI root and the splash, steps once so the splash
 * enters AnimateSplash, sends finishFadeOut to the splash, and steps so the load happens. The
 * tests vary the source: a served remote catalogue, a copy kept in PlayerPrefs under "paymentsA",
 * or neither, in which case a bundled catalogue for the device's segment is expected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J1: the splash (scene 0) reads the payments catalogue and goes on to the home.</summary>
public class LaunchTests : GameTest
{
	/// <summary>
	/// The first test serves a reply at this address and expects it to be parsed and kept under
	/// "paymentsA".
	/// </summary>
	const string RemoteCatalogue = "http://content.example/MNB2/payments_Android_A.json";

	Animator splash;

	/// <summary>Builds scene 0 as the host does and runs it until the splash's fade-out event.</summary>
	void Launch()
	{
		Host.Build(() =>
		{
			GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene0));
			splash = Make("Splash", null, typeof(Animator), typeof(Splash)).GetComponent<Animator>();
		});
		Host.Step();
		Assert.True(splash.GetCurrentAnimatorStateInfo(0).IsName("AnimateSplash"));
		splash.gameObject.SendMessage("finishFadeOut");
		Host.Step();
	}

	/// <summary>
	/// This is the singleton that the splash fills while it reads the catalogue.
	/// </summary>
	static ManagerPayment Payments { get { return SingletonGameObject<ManagerPayment>.Instance; } }

	[Fact]
	public void RemoteCatalogueIsParsedKeptAndHomeLoads()
	{
		// The group id repeats the first bundle id, and bundlesID is expected to hold the two ids
		// once each.
		Serve(RemoteCatalogue, "{\"pack\":{\"BundleID\":\"com.test.pack\",\"BundleID2\":\"com.test.pack2\",\"BundleIDGroup\":\"com.test.pack\",\"showPrice\":\"1\"}}");
		Launch();

		Assert.Equal("A", AnalyticsManager_old.GetInstance().GetSegment());
		Assert.Equal(new[] { "pack" }, Payments.paymentsParsed.Keys.ToArray());
		Assert.Equal(new[] { "com.test.pack", "com.test.pack2" }, Payments.bundlesID.ToArray());
		Assert.Contains("com.test.pack", PlayerPrefs.GetString("paymentsA"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("StartApp", Events());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OfflineUsesTheKeptCopyThenTheBundledFile()
	{
		// Nothing is served, so the kept copy is expected to supply the bundle ids.
		PlayerPrefs.SetString("paymentsA", "{\"kept\":{\"BundleID\":\"com.test.kept\",\"BundleID2\":\"\",\"BundleIDGroup\":\"\",\"showPrice\":\"1\"}}");
		Launch();
		Assert.Equal(new[] { "com.test.kept" }, Payments.bundlesID.ToArray());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FirstOfflineRunUsesTheBundledCatalogueOfItsSegment()
	{
		// With this device id the segment is expected to be B.
		Host.DeviceId = "7b00";
		Launch();
		Assert.Equal("B", AnalyticsManager_old.GetInstance().GetSegment());
		// The bundled catalogue is expected to include inAppIDAll and to have no duplicate bundle
		// ids.
		Assert.Contains(UIManager.inAppIDAll, Payments.bundlesID);
		Assert.Equal(Payments.bundlesID.Count, Payments.bundlesID.Distinct().Count());
		Assert.Equal(1, Application.loadedLevel);
	}
}
