using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J13–J15: the mother's cravings and music (scene 3) and knitting (scene 8).</summary>
public class ActivitiesTests : GameTest
{
	GameObject root, madre, boca, nube, apple, ipod, btnIpod, play, grid, cajon, knit, panel, ovillo;
	GameObject[] cravings, foods;
	Animation manos;

	Animator Mom { get { return madre.GetComponent<Animator>(); } }

	/// <summary>Loads a level by index as the game does, with the scene objects the code looks up.</summary>
	void Load(int level)
	{
		// The builder runs for whichever level is loaded, so a test that loads level 3 and then
		// moves to level 8 gets both scenes built and the fields reassigned to the later one.
		Host.SceneBuilder = l =>
		{
			if (l == 3) Scene3(); else if (l == 8) Scene8();
			// Every AnalyticsTimerItem under the new root gets the limits 30 and 60, whatever
			// scene was built.
			foreach (AnalyticsTimerItem t in root.GetComponentsInChildren<AnalyticsTimerItem>(true)) t.timeLimits = new[] { 30, 60 };
		};
		Application.LoadLevel(level);
		Host.Step();
		Host.Step();
	}

	void Scene3()
	{
		root = Make("UI Root", null, typeof(AudioSource), typeof(AnalyticsTimerItem), typeof(UIRootScene3));
		madre = Make("Madre", root, typeof(Animator), typeof(BoxCollider), typeof(ManagerMadre));
		madre.tag = "Madre";
		boca = Make("Boca", madre, typeof(BoxCollider));
		nube = Make("nube", root, typeof(Animator));
		GameObject thought = Make("pensamiento", nube, typeof(ManagerPensamientoComida));
		cravings = new[] { "fresa", "pera", "uva" }.Select(n => Make("antojo_" + n, thought, typeof(Animation))).ToArray();
		// The cravings start hidden, so Craving gives -1 until the game shows one.
		foreach (GameObject c in cravings) c.SetActive(false);
		GameObject row = Make("row", Make("shelf", root, typeof(UIScrollView)));
		foods = new[] { "1_fresa", "2_pera", "3_uva" }.Select(n => Make(n, row, typeof(BoxCollider), typeof(Rigidbody), typeof(ManagerAntojos))).ToArray();
		foreach (GameObject f in foods)
		{
			// Each food starts at x 2000, so Feed's drag of -2000 brings it to x 0, the mouth, and
			// a drag of -1000 leaves it 1000 short.
			f.transform.localPosition = new Vector3(2000, 0, 0);
			f.GetComponent<ManagerAntojos>().managerPensamiento = thought.GetComponent<ManagerPensamientoComida>();
		}
		apple = Make("btn_manzana", root, typeof(Animation), typeof(BoxCollider));
		btnIpod = Make("btn_ipod", root, typeof(Animation), typeof(BoxCollider));
		ipod = Make("iPod", root, typeof(Animation));
		Make("btn_next", ipod, typeof(BoxCollider));
		Make("btn_prev", ipod, typeof(BoxCollider));
		play = Make("btn_play", ipod);
		Make("play_on", play, typeof(UI2DSprite));
		grid = Make("songs", Make("panel", ipod, typeof(UIPanel)), typeof(AudioSource), typeof(UIGrid), typeof(AnalyticsTimerItem), typeof(ManagerMusic));
		ManagerMusic music = grid.GetComponent<ManagerMusic>();
		music.songs = new[] { "song_a", "song_b", "song_c", "song_d" }.Select(n => Make(n, grid)).ToArray();
		music.panelIpod = Make("altavoz", ipod, typeof(Animation)).GetComponent<Animation>();
		ipod.SetActive(false);
		UIRootScene3 ui = root.GetComponent<UIRootScene3>();
		ui.menuLateral = Make("menu_lateral", root);
		ui.managerPensamiento = thought.GetComponent<ManagerPensamientoComida>();
		ui.iPod = ipod;
	}

	static GameObject Garment(string name)
	{
		GameObject g = Make(name, null, typeof(Animation));
		Make("base", g, typeof(UITexture));
		return g;
	}

	void Scene8()
	{
		root = Make("UI Root", null, typeof(AnalyticsTimerItem), typeof(UIRootScene3b));
		manos = Make("Manos", root, typeof(Animation)).GetComponent<Animation>();
		panel = Make("Panel", root);
		GameObject lanas = Make("lanas", root);
		ovillo = Make("ovillo", Make("ovillos_azul", lanas), typeof(UI2DSprite));
		ovillo.GetComponent<UI2DSprite>().color = Color.red;
		Make("pulsado", ovillo, typeof(UI2DSprite), typeof(ActivatePressed)).GetComponent<UI2DSprite>().enabled = false;
		cajon = Make("cajon", root, typeof(Animation));
		knit = Make("tejer", root, typeof(BoxCollider), typeof(AudioSource), typeof(ManagerOvillo));
		ManagerOvillo m = knit.GetComponent<ManagerOvillo>();
		m.prenda = Garment("jersey");
		m.prenda.transform.parent = panel.transform;
		m.manos = manos;
		m.particulaBrillo = Make("brillo", root);
		m.clipsRandom = "Sounds/fx_tejer/;aguja_1,aguja_2";
		m.cajon = cajon;
		m.tutorial = Make("tutorial", root);
		UIRootScene3b ui = root.GetComponent<UIRootScene3b>();
		ui.hebra = Make("hebra", root, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		ui.Panel = panel;
		ui.lanas = lanas;
		ui.managerOvillo = m;
		ui.selectedPrenda = Make("jersey", root, typeof(UI2DSprite));
		// Resources.Load of these paths as a GameObject builds these objects instead of a blank
		// placeholder, so the garment has its "base" texture and the pop-up has its label.
		Host.Prefabs["pantalon"] = () => Garment("pantalon");
		Host.Prefabs["popUpOvillo"] = () =>
		{
			GameObject p = Make("popUpOvillo", null, typeof(popUpOvillo));
			Make("text", Make("popUp", p), typeof(UILabel));
			return p;
		};
	}

	/// <summary>Drags a food by (-2000, -100) from its shelf place, onto the mouth or short of it; the
	/// shelf then takes it back.</summary>
	void Feed(GameObject food, bool toMouth = true)
	{
		UICamera.Notify(food, "OnPress", true);
		UICamera.Notify(food, "OnDragStart", null);
		// With toMouth false the food ends 1000 to the right of the mouth; Boca is still set as
		// the hovered object below, so a refusal to count that feed shows the result depends on
		// where the food lies, not on the hover.
		UICamera.Notify(food, "OnDrag", new Vector2(toMouth ? -2000 : -1000, -100));
		Host.Step();
		UICamera.hoveredObject = boca;
		UICamera.Notify(food, "OnDragEnd", null);
		UICamera.Notify(food, "OnPress", false);
		// Puts the food back at its shelf place, so every Feed starts from x 2000.
		food.transform.localPosition = new Vector3(2000, 0, 0);
		Host.Step();
	}

	/// <summary>
	/// Index of the visible craving, or -1 when none is active.
	/// </summary>
	int Craving() { return System.Array.FindIndex(cravings, c => c.activeSelf); }

	/// <summary>
	/// Counts how many times any craving has played its appearing animation, which is one after the
	/// first craving and two once a new one follows an accepted food.
	/// </summary>
	int Shown() { return cravings.Sum(c => c.GetComponent<Animation>().Played.Count(p => p == "antojo_aparecer")); }

	[Fact]
	public void TheCravedFoodIsAcceptedAnotherRefused()
	{
		Load(3);
		root.SendMessage("touchApple", apple);
		Host.Run(1.1f);
		Assert.Equal(655f, root.GetComponent<UIRootScene3>().menuLateral.transform.localPosition.x, 1);
		Assert.True(nube.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("nube3_fadein"));
		Assert.True(Mom.GetBool("tieneAntojos"));
		int craving = Craving();
		Assert.Equal(1, Shown());

		// A food other than the craved one: with craving 2 this picks food 0, and the craving must
		// stay the same after the refusal.
		Feed(foods[(craving + 1) % 3]);
		Assert.True(Mom.GetCurrentAnimatorStateInfo(0).IsName("rechaza_vitaminas2"));
		Assert.Equal(craving, Craving());

		Feed(foods[craving]);
		Assert.True(Mom.GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas"));
		Assert.Equal(2, Shown());
		Assert.True(Craving() >= 0);

		// The apple again closes the panel.
		root.SendMessage("touchApple", apple);
		Host.Run(1.1f);
		Assert.Equal(1000f, root.GetComponent<UIRootScene3>().menuLateral.transform.localPosition.x, 1);
		Assert.True(nube.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("nube1_fadeout"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AFeedCountsOnlyAtTheMouthAndAfterTheLastAcceptEnds()
	{
		Load(3);
		root.SendMessage("touchApple", apple);
		Feed(foods[Craving()], false);
		Assert.DoesNotContain("acepta_vitaminas", Mom.Played);
		Feed(foods[Craving()]);
		// This second feed comes while the first accept still plays, and only one accept animation
		// is expected.
		Feed(foods[Craving()]);
		Assert.Equal(1, Mom.Played.Count(p => p.StartsWith("acepta")));
		// Leaving the accept state lets the next feed count, and the second accept animation is
		// expected.
		Mom.Play("idle2");
		Feed(foods[Craving()]);
		Assert.True(Mom.GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas_02"));
	}

	[Fact]
	public void SongsPlayAndTheMotherDancesToTheirIndex()
	{
		Load(3);
		root.SendMessage("touchIpod", btnIpod);
		AudioSource player = grid.GetComponent<AudioSource>();
		Assert.True(ipod.activeSelf);
		Assert.Equal(0f, root.GetComponent<AudioSource>().volume);
		Assert.Equal("song_a", player.clip.name);
		Assert.True(player.isPlaying);
		Assert.True(Mom.GetCurrentAnimatorStateInfo(0).IsName("empieza_bailar"));
		Assert.Equal(0, Mom.GetInteger("Song"));

		grid.SendMessage("nextSong");
		Host.Run(1.1f);
		// One song forward is expected to move the grid to x -200.
		Assert.Equal(-200f, grid.transform.localPosition.x, 1);
		Assert.Equal("song_b", player.clip.name);
		Assert.Equal(1, Mom.GetInteger("Song"));
		grid.SendMessage("prevSong");
		// Two steps back from song_b wrap round: index 1 goes to 0 and then to 3, song_d.
		grid.SendMessage("prevSong");
		Assert.Equal("song_d", player.clip.name);
		Assert.Equal(3, Mom.GetInteger("Song"));

		// The play sprite is off when the player opens, so the first tap plays and the second stops.
		grid.SendMessage("play", play);
		Assert.True(player.isPlaying);
		grid.SendMessage("play", play);
		Assert.False(player.isPlaying);
		Assert.Equal(-1, Mom.GetInteger("Song"));
		int played = player.Played.Count;
		// With the player stopped, moving to another song is expected to start nothing.
		grid.SendMessage("nextSong");
		Assert.Equal(played, player.Played.Count);

		// Closing the player while a song plays stops it and the dance.
		grid.SendMessage("play", play);
		Assert.True(player.isPlaying);
		root.SendMessage("touchApple", apple);
		Assert.False(player.isPlaying);
		Assert.Equal(-1, Mom.GetInteger("Song"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void KnittingSavesTheGarmentWithItsColour()
	{
		Load(3);
		root.SendMessage("touchOvillo");
		// After this frame level 8 is built and root names its UI Root, so the later messages go
		// to the knitting scene.
		Host.Step();
		Assert.Equal("Scene3bActividadesPremama", Application.loadedLevelName);
		Host.Step();
		root.SendMessage("selectOvillo", ovillo);
		Assert.Equal(Color.red, root.GetComponent<UIRootScene3b>().hebra.color);
		Assert.True(ovillo.transform.Find("pulsado").GetComponent<UI2DSprite>().enabled);
		// The sprite is named "pantalon" so that the garment is built from the registered prefab.
		root.SendMessage("selectWear", Make("pantalon", root, typeof(UI2DSprite)));
		Host.Step();
		Animation prenda = panel.transform.Find("pantalon").GetComponent<Animation>();
		Assert.Equal(Color.red, prenda.transform.Find("base").GetComponent<UITexture>().color);

		UICamera.Notify(knit, "OnPress", true);
		UICamera.Notify(knit, "OnDrag", new Vector2(25, 3));
		Assert.Equal("tejer", manos.Played.Last());
		Assert.True(prenda.IsPlaying("tejer_pantalon"));
		// A drag of (25, 3) is expected to knit at half speed; the next test expects a drag of 80
		// to give full speed.
		Assert.Equal(0.5f, prenda["tejer_pantalon"].speed, 3);
		UICamera.Notify(knit, "OnPress", false);

		knit.SendMessage("Stop");
		Host.Run(2.1f);
		Assert.Equal("cajon_entra", cajon.GetComponent<Animation>().Played.Last());
		Singleton.TPrenda saved = Singleton.GetInstance().getWears().Single();
		// The saved wear is "leggins" for the "pantalon" garment, and the colour "azul" matches
		// the name of the ball's parent, "ovillos_azul", not the red of its sprite.
		Assert.Equal("leggins", saved.wear);
		Assert.Equal("azul", saved.color);
		knit.SendMessage("finishAnimation");
		Assert.Equal(cajon.transform, prenda.transform.parent);

		knit.SendMessage("instanciatePopUp");
		GameObject popUp = root.transform.Find("popUpOvillo").gameObject;
		Assert.Equal("You have knitted a new garment!", popUp.transform.Find("popUp/text").GetComponent<UILabel>().text);
		Host.Step();
		popUp.SendMessage("touchConfirm");
		Host.Run(1.6f);
		// A destroyed object tests false through Object's bool conversion.
		Assert.False(popUp);
		Assert.Equal("cajon_sale", cajon.GetComponent<Animation>().Played.Last());
		knit.SendMessage("finishAnimation");
		Host.Step();
		// The garment knitted before is destroyed, while a fresh "pantalon" is expected back in
		// the panel.
		Assert.False(prenda);
		Assert.NotNull(panel.transform.Find("pantalon"));
		root.SendMessage("exitSceneOvillo");
		Host.Step();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnlyHorizontalDragsKnitAndAPauseFreezesTheStitch()
	{
		Load(8);
		Animation prenda = panel.transform.Find("jersey").GetComponent<Animation>();
		UICamera.Notify(knit, "OnPress", true);
		// A mostly vertical drag of (3, 40) is expected to knit nothing.
		UICamera.Notify(knit, "OnDrag", new Vector2(3, 40));
		Assert.Empty(manos.Played);
		UICamera.Notify(knit, "OnDrag", new Vector2(80, 0));
		UICamera.Notify(knit, "OnDrag", new Vector2(-60, 0));
		Assert.Equal(1f, prenda["tejer_jersey"].speed);
		Assert.Single(knit.GetComponent<AudioSource>().Played);
		// A quarter second with no drag is expected to pause the hands, freeze the stitch
		// animation at speed 0 and hide the shine.
		Host.Run(0.25f);
		Assert.False(manos.enabled);
		Assert.Equal(0f, prenda["tejer_jersey"].speed);
		Assert.False(root.transform.Find("brillo").gameObject.activeSelf);
	}
}
