/*
 * Checks scene changes made through the menu pop-up and the scene arrows. Start registers the
 * MenuPop and popUpHome prefabs and a scene builder, which by default gives each level a root with
 * a plain UIManager. Go loads a level and steps twice. OpenMenu asks the root for the menu and
 * returns its clone. Click sends OnClick to a menu button by path. Leaves checks that the loading
 * object is there, then that the level has changed after one step. BabyCare and Checkup build
 * scenes 5 and 2 with the objects their root scripts look up. Dots builds the page indicator that
 * Dot reads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J3: moving between scenes and their sub-pages; J4: the menu pop-up, back home and sound.</summary>
public class NavigationTests : GameTest
{
	/// <summary>
	/// MenuPop creates every segment of this path except the last as an empty object, then the
	/// sound button itself.
	/// </summary>
	const string Sound = "MenuRosaArribaRoot/MenuRosaArriba/borde_superior/root/btn_sonido_off";

	/// <summary>The menu prefab: its pop-up's Animator, the scene, home and sound buttons, which
	/// TargetMenuPopUp aims at the UI Root, and its close button.</summary>
	static GameObject MenuPop()
	{
		GameObject menu = Make("MenuPop", null, typeof(Animator), typeof(PopUpMenuPrin), typeof(TargetActivator));
		menu.tag = "btnMenuGenerico";
		// The pop/popUp/menu nesting matches the prefix that Click adds to each path.
		GameObject items = Make("menu", Make("popUp", Make("pop", menu), typeof(Animator)));
		foreach (string name in new[] { "cuidados", "actividades", "vestir1", "cocina", "cuarto", "bano", "vestir2", "final" })
			Button(name, items, "goToScene", null);
		Button("home", items, "touchHome", null);
		// Close is the only button with an explicit target, the menu itself, so it gets no
		// TargetMenuPopUp.
		Button("close", items, "touchCancel", menu);
		GameObject sound = items;
		// SkipLast drops btn_sonido_off, which is created next together with its btn_sonido_on
		// child.
		foreach (string name in Sound.Split('/').SkipLast(1)) sound = Make(name, sound);
		Make("btn_sonido_on", Button("btn_sonido_off", sound, "touchSound", null));
		return menu;
	}

	static GameObject Button(string name, GameObject parent, string function, GameObject target)
	{
		GameObject button = Make(name, parent, typeof(UIButtonMessage));
		button.GetComponent<UIButtonMessage>().functionName = function;
		button.GetComponent<UIButtonMessage>().target = target;
		if (target == null) button.AddComponent<TargetMenuPopUp>();
		return button;
	}

	static GameObject Plain()
	{
		return Make("UI Root", null, typeof(UIRoot), typeof(UIManager));
	}

	/// <summary>Each level's UI Root, a plain UIManager unless the test builds the level itself.</summary>
	void Start(Action<int> scenes = null)
	{
		Host.Prefabs["MenuPop"] = MenuPop;
		Host.Prefabs["popUpHome"] = () =>
		{
			GameObject popUp = Make("popUpHome", null, typeof(PopUpHome));
			Make("text", Make("popUp", popUp), typeof(UILabel));
			return popUp;
		};
		// Without a builder argument, every level gets the plain root.
		Host.SceneBuilder = scenes ?? (level => Plain());
	}

	static void Go(int level)
	{
		Application.LoadLevel(level);
		Host.Step();
		Host.Step();
	}

	static GameObject Root { get { return GameObject.Find("UI Root"); } }

	static GameObject OpenMenu()
	{
		Root.SendMessage("showPopMenu");
		// The menu is expected as a clone directly under the UI Root.
		return GameObject.Find("UI Root/MenuPop(Clone)");
	}

	static void Click(string path)
	{
		UICamera.Notify(GameObject.Find("UI Root/MenuPop(Clone)/pop/popUp/menu/" + path), "OnClick", null);
	}

	static void Leaves(int level)
	{
		// The loading object appears at once. After one step the level has changed, and the second
		// step runs its first frame.
		Assert.NotNull(GameObject.Find("UI Root/loading"));
		Host.Step();
		Assert.Equal(level, Application.loadedLevel);
		Host.Step();
	}

	static bool MenuCloses(GameObject menu)
	{
		// The out animation must already be playing before the wait. After 1.1 s the clone must be
		// gone.
		bool playing = menu.transform.Find("pop/popUp").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MenuPop_Out");
		Host.Run(1.1f);
		return playing && GameObject.Find("MenuPop(Clone)") == null;
	}

	/// <summary>The page dots (managerSlides): the number of the one shown.</summary>
	static int Dot()
	{
		// The enabled sprite's name begins with its page digit, so "2_on" gives '2' - '0' = 2.
		// Single throws if no sprite is enabled or more than one is.
		return GameObject.Find("slides").GetComponentsInChildren<UI2DSprite>().Single(s => s.enabled).name[0] - '0';
	}

	static void Dots(int pages)
	{
		GameObject slides = Make("slides", null, typeof(managerSlides));
		// This creates sprites named "1_on" up to the page count.
		for (int i = 1; i <= pages; i++) Make(i + "_on", slides, typeof(UI2DSprite));
	}

	/// <summary>Scene 5 as UIRootScene4 looks it up: two babies whose "nino_negro" has a bib and a
	/// high chair, the three zones, the tool shelf that pages, and the page dots.</summary>
	static void BabyCare()
	{
		Dots(3);
		for (int i = 0; i < 2; i++)
		{
			GameObject baby = Make("nino_negro", Make("bebe" + i), typeof(Animator), typeof(ManagerBebe));
			baby.tag = "nino_negro";
			baby.transform.parent.gameObject.tag = "bebe";
			ManagerBebe manager = baby.GetComponent<ManagerBebe>();
			manager.silla = Make("silla", baby);
			manager.babero = Make("babero", baby);
			manager.suciedad_boca = Make("boca", baby);
			manager.pantalla = Make("pantalla", baby);
		}
		GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(AnalyticsTimerItem), typeof(UIRootScene4));
		UIRootScene4 scene = root.GetComponent<UIRootScene4>();
		scene.roomZone = Make("room", root);
		scene.lunchZone = Make("lunch", root, typeof(Animation));
		scene.bathZone = Make("bath", root);
		Make("anclanjeAlimentos", root);
		scene.herramientas = Make("herramientas", root, typeof(UIPanel), typeof(UIScrollView));
		// Three pages, paged by the drag component on "tool".
		scene.herramientas.GetComponent<UIScrollView>().pages = 3;
		Make("tool", scene.herramientas, typeof(UIScrollDragPageable)).GetComponent<UIScrollDragPageable>().scrollView = scene.herramientas.GetComponent<UIScrollView>();
	}

	/// <summary>Scene 2 as UIRootScene2 and its tool managers look it up.</summary>
	static void Checkup()
	{
		Dots(2);
		Make("m_bascula", null, typeof(Animator));
		Make("bebe").tag = "bebe";
		GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(AnalyticsTimerItem), typeof(UIRootScene2));
		foreach (string name in new[] { "Bkg", "tensiometro" }) Make(name, root);
		Make("result", Make("ecografia_pensamiento", root, typeof(AudioSource), typeof(ManagerSound)), typeof(UI2DSprite));
		Make("barra_vitaminas", root, typeof(Animation));
		Make("ecografia_collider_neutral", root, typeof(BoxCollider));
		GameObject mom = Make("Madre", root);
		mom.tag = "Madre";
		Make("Boca", mom, typeof(BoxCollider));
		root.GetComponent<AnalyticsTimerItem>().timeLimits = new[] { 25 };
		UIRootScene2 scene = root.GetComponent<UIRootScene2>();
		scene.herramientas = Make("herramientas", root);
		scene.managerVitaminas = Make("m_vitaminas", root, typeof(ManagerVitaminas)).GetComponent<ManagerVitaminas>();
		scene.managerTensiometro = Make("m_tensiometro", root, typeof(ManagerTensiometro)).GetComponent<ManagerTensiometro>();
		scene.managerEcografo = Make("m_ecografo", root, typeof(BoxCollider), typeof(ManagerEcografo)).GetComponent<ManagerEcografo>();
		scene.managerBascula = Make("bascula", root, typeof(ManagerBascula)).GetComponent<ManagerBascula>();
	}

	[Fact]
	public void EachMenuButtonLoadsItsSceneAndPage()
	{
		Start();
		string[] names = { "cuidados", "actividades", "vestir1", "cocina", "cuarto", "bano", "vestir2", "final" };
		int[] levels = { 2, 3, 4, 5, 5, 5, 6, 7 };
		for (int i = 0; i < names.Length; i++)
		{
			Go(1);
			OpenMenu();
			Click(names[i]);
			Leaves(levels[i]);
			// The three scene-5 buttons sit at indices 3 to 5, so i - 2 gives pages 1, 2 and 3.
			if (levels[i] == 5) Assert.Equal(i - 2, UIManager.currentSceneCunitaBaby);
		}
		Assert.Equal(0, UIManager.currentSceneMami);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheSameSceneClosesTheMenuAndTheKnittingSceneGoesAndComesBack()
	{
		Start();
		Go(3);
		GameObject menu = OpenMenu();
		Click("actividades");
		// Choosing the scene that is already loaded only closes the menu.
		Assert.True(MenuCloses(menu));
		Assert.Equal(3, Application.loadedLevel);

		Root.SendMessage("loadSceneOvillo");
		Leaves(ScenesConstants.SCENE_KNIT);
		Root.SendMessage("exitSceneOvillo");
		Leaves(ScenesConstants.SCENE_ACTIVITIES_MOMMY);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheBabyCareShelfArrowsAndMenuStepItsPagesBeforeLeaving()
	{
		Start(level => { if (level == 5) BabyCare(); else Plain(); });
		Go(1);
		OpenMenu();
		Click("cocina");
		Leaves(5);
		Assert.Equal(1, Dot());

		GameObject tool = GameObject.Find("UI Root/herramientas/tool");
		// A 150-unit drag to the left turns the shelf to page 2. The lunch zone comes to x 0 and
		// baby 0's bib is hidden.
		UICamera.Notify(tool, "OnDragStart", null);
		UICamera.Notify(tool, "OnDrag", new Vector2(-150f, 0f));
		UICamera.Notify(tool, "OnDragEnd", null);
		Host.Run(1.1f);
		Assert.Equal(2, Dot());
		Assert.Equal(0f, GameObject.Find("UI Root/lunch").transform.localPosition.x);
		Assert.False(GameObject.Find("bebe0/nino_negro").GetComponent<ManagerBebe>().babero.activeSelf);

		Root.SendMessage("goNextSceneB");
		Host.Run(1.1f);
		Assert.Equal(3, Dot());
		Assert.Equal(0f, GameObject.Find("UI Root/bath").transform.localPosition.x);

		// Choosing the current scene's first page from the menu goes back to page 1 without a
		// load.
		GameObject menu = OpenMenu();
		Click("cocina");
		Assert.True(MenuCloses(menu));
		Assert.Equal(1, Dot());
		Assert.Equal(0f, GameObject.Find("UI Root/room").transform.localPosition.x);

		// Going back from page 1 leaves for level 4, and going forward from page 3 leaves for
		// level 6.
		Root.SendMessage("goPrevSceneB");
		Leaves(4);
		OpenMenu();
		Click("bano");
		Leaves(5);
		Assert.Equal(3, Dot());
		Root.SendMessage("goNextSceneB");
		Leaves(6);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheCheckupArrowsStepItsPagesBeforeLeaving()
	{
		Start(level => { if (level == 2) Checkup(); else Plain(); });
		Go(1);
		OpenMenu();
		Click("cuidados");
		Leaves(2);
		Assert.Equal(1, Dot());

		// The first forward step stays in the scene: page 2, the shelf at -1500 and the scale's
		// Appear animation. Only the second forward step loads level 3.
		Root.SendMessage("goNextSceneB");
		Host.Run(1f);
		Assert.Equal(2, Dot());
		Assert.Equal(-1500f, GameObject.Find("UI Root/herramientas").transform.localPosition.x);
		Assert.True(GameObject.Find("m_bascula").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Appear"));
		Root.SendMessage("goNextSceneB");
		Leaves(3);

		// Coming back from level 3 lands on page 2. One back step goes to page 1, and the next
		// leaves for level 1.
		Root.SendMessage("goPrevScene");
		Leaves(2);
		Assert.Equal(2, Dot());
		Root.SendMessage("goPrevSceneB");
		Assert.Equal(1, Dot());
		Root.SendMessage("goPrevSceneB");
		Leaves(1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheMenuClosesAfterItsAnimationAndHomeAsksFirst()
	{
		// With this screen size the menu's pop scale is expected to be 0.88, to 3 decimals.
		Host.ScreenWidth = 1536;
		Host.ScreenHeight = 2048;
		// Each level's root gets an activator, which is expected to hide while the menu is open
		// and show again once it closes.
		Start(level => Plain().GetComponent<UIManager>().activador = Make("activador_menu_popup"));
		Go(3);
		GameObject activator = GameObject.Find("activador_menu_popup");
		GameObject menu = OpenMenu();
		Assert.False(activator.activeSelf);
		Assert.Equal(0.88f, menu.transform.Find("pop").localScale.x, 3);
		Root.SendMessage("touchMenu");
		Assert.True(menu.GetComponent<Animator>().GetBool("desplegar"));
		// Close clears menuPopActivo at once, but the menu object only goes after its out
		// animation.
		Click("close");
		Assert.False(Root.GetComponent<UIManager>().menuPopActivo);
		Assert.True(MenuCloses(menu));
		Assert.True(activator.activeSelf);

		OpenMenu();
		// Home asks first: after 1 s the question sits at y 100 and the menu's pop has moved down
		// to -2530. Cancel removes the question within 0.8 s while the menu stays open for the
		// next click.
		Click("home");
		GameObject home = GameObject.Find("UI Root/popUpHome");
		Assert.Equal("Go back to the home screen?", home.transform.Find("popUp/text").GetComponent<UILabel>().text);
		Host.Run(1f);
		Assert.Equal(100f, home.transform.Find("popUp").localPosition.y);
		Assert.Equal(-2530f, GameObject.Find("pop").transform.localPosition.y);
		home.SendMessage("touchCancel");
		Host.Run(0.8f);
		Assert.Null(GameObject.Find("popUpHome"));

		Click("home");
		GameObject.Find("UI Root/popUpHome").SendMessage("touchConfirm");
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SoundOffIsKeptAndComesBackWithTheNextMenu()
	{
		Start();
		Go(3);
		GameObject on = OpenMenu().transform.Find("pop/popUp/menu/" + Sound + "/btn_sonido_on").gameObject;
		Click(Sound);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(on.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("isSoundActive"));

		// PlayerPrefs survive the reset, so the next start is expected to begin muted with the
		// on-sprite hidden.
		Host.Reset(); // the next start of the game
		Start();
		Go(1);
		on = OpenMenu().transform.Find("pop/popUp/menu/" + Sound + "/btn_sonido_on").gameObject;
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(on.activeSelf);
		Click(Sound);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(on.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundActive"));
	}
}
