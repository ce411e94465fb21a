/*
 * Starts the game at scene 0, ends the splash by hand and checks the mother choice in the home,
 * level 1. An unlocked mother opens the menu pop-up after her name animation. A locked one keeps
 * the earlier choice and shows the info pop-up. A purchase record in PlayerPrefs removes a lock on
 * the next load of level 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J2: the home (scene 1), where the player picks a mother; a locked one asks for the store.</summary>
public class HomeTests : GameTest
{
	GameObject root;

	/// <summary>Scene 0 as the game starts, then the home that it loads: the mothers' buttons, with a
	/// lock ("nombre/purcharse") on Rubia and Negra, and the cross-promotion manager with no config.</summary>
	void Launch()
	{
		// The builder ignores the level number, so each later load, including the reloads of level
		// 1, rebuilds this same home.
		Host.SceneBuilder = level =>
		{
			root = Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene1));
			Make("logo_padre", root);
			HomeCollectionConfigAsset config = ScriptableObject.CreateInstance<HomeCollectionConfigAsset>();
			config.configList = new HomeCollectionConfigList();
			Make("HomeCollectionManager", null, typeof(HomeCollectionManager)).GetComponent<HomeCollectionManager>().localConfig = config;
			foreach (string mom in new[] { "Pelirroja", "Rubia", "Negra" })
			{
				GameObject button = Make(mom, root, typeof(BoxCollider), typeof(UIButtonMessage));
				button.GetComponent<UIButtonMessage>().target = root;
				button.GetComponent<UIButtonMessage>().functionName = "SelectMom";
				GameObject name = Make("nombre", button, typeof(Animation));
				name.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_ = name.GetComponent<Animation>()["nombre_latido"]; // its clip
				// Pelirroja gets no lock; only Rubia and Negra carry a purchase item.
				if (mom != "Pelirroja") Make("purcharse", name, typeof(PurchaseItemHome));
			}
		};
		// The info pop-up template, with the popUp/text label whose message the lock test reads.
		Host.Prefabs["popUpInfo"] = () =>
		{
			GameObject info = Make("popUpInfo", null, typeof(popUpInfo));
			info.tag = "popUpInfo";
			Make("text", Make("popUp", info), typeof(UILabel));
			return info;
		};
		Host.Build(() =>
		{
			Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene0));
			Make("Splash", null, typeof(Animator), typeof(Splash));
		});
		Host.Step();
		// Ending the fade-out by hand is expected to load level 1 within 0.1 s.
		GameObject.Find("Splash").SendMessage("finishFadeOut");
		Host.Run(0.1f);
	}

	static UIRootScene1 Home { get { return GameObject.Find("UI Root").GetComponent<UIRootScene1>(); } }

	static void Pick(string mom)
	{
		UICamera.Notify(GameObject.Find("UI Root/" + mom), "OnClick", null);
		// The wait of 1.1 s covers the name animation; the menu pop-up is absent right after the
		// click and present after it.
		Host.Run(1.1f);
	}

	[Fact]
	public void AnUnlockedMotherIsChosenAndTheMenuOpens()
	{
		Launch();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(new[] { "com.elvetec.mynewbaby2.rubia", "com.elvetec.mynewbaby2.negra", UIManager.inAppIDAll },
			UIManager.productsList.Select(p => p.productId).ToArray());
		Assert.Contains("PlayInScene:HOME", Events());

		UICamera.Notify(GameObject.Find("UI Root/Pelirroja"), "OnClick", null);
		Assert.True(GameObject.Find("UI Root/Pelirroja/nombre").GetComponent<Animation>().isPlaying);
		Assert.Null(GameObject.Find("MenuPop(Clone)"));
		Host.Run(1.1f);

		Assert.Equal("Pelirroja", UIManager.selectedMom);
		Assert.NotNull(GameObject.Find("UI Root/MenuPop(Clone)"));
		Assert.True(Home.menuPopActivo);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALockStaysWithoutARecordAndGoesWithOne()
	{
		Launch();
		Pick("Negra");
		// A refused pick leaves selectedMom as it was and opens no menu.
		Assert.Equal("Rubia", UIManager.selectedMom);
		Assert.Null(GameObject.Find("MenuPop(Clone)"));
		GameObject info = GameObject.Find("UI Root/popUpInfo");
		Assert.Equal("No internet connection.", info.transform.Find("popUp/text").GetComponent<UILabel>().text);
		info.SendMessage("touchConfirm");
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("popUpInfo"));

		// A record under Negra's product id unlocks Negra only; Rubia's lock is still there after
		// the reload.
		PlayerPrefs.SetInt("com.elvetec.mynewbaby2.negra", 1);
		Application.LoadLevel(1);
		Host.Run(0.1f);
		Assert.NotNull(GameObject.Find("UI Root/Rubia/nombre/purcharse"));
		Pick("Negra");
		Assert.Equal("Negra", UIManager.selectedMom);
		Assert.NotNull(GameObject.Find("MenuPop(Clone)"));

		// The record for the all-items product is expected to remove Rubia's lock too.
		PlayerPrefs.SetInt(UIManager.inAppIDAll, 1);
		Application.LoadLevel(1);
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("UI Root/Rubia/nombre/purcharse"));
		Assert.Empty(Host.Exceptions);
	}
}
