/*
 * Tests the mother's checkup in scene 2 on a hierarchy built in code. Load registers prefab
 * builders, installs Build as Host.SceneBuilder, loads level 2 and steps two frames. Build creates
 * the mother with her collider targets, the zoom-in tools and a shelf of draggable tools far
 * below. It then wires the managers' fields to each other and to UIRootScene2, whose statusCamera
 * the tests read as the current zoom. Tests drag with UICamera.Notify through Hold and Release,
 * send messages for animation-driven callbacks such as finishAnimation, and advance time with
 * Host.Run. They check the last clip played on each Animation, Animator states, and the last
 * AudioSource clip.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J6–J12: the mother's checkup (scene 2).</summary>
public class CheckupTests : GameTest
{
	/// <summary>
	/// Set by Build and read by the tests after Load.
	/// </summary>
	UIRootScene2 root;
	GameObject madre, bascula, probe, pensamiento, gauge, valve, pantalla, stetho, termo, pill, barra, sponge, estrias;
	UI2DSprite result, luz;
	Animation brillos;

	/// <summary>Loads scene 2 with the objects its scripts look up and runs its first frame. The
	/// tool shelf lies far below the mother, so nothing touches until a test drags it there.</summary>
	void Load()
	{
		// Tagged "fiebre" so that, once addFiebre creates one, the tests can find it with
		// FindWithTag.
		Host.Prefabs["Prefabs/fiebre"] = () =>
		{
			GameObject fiebre = new GameObject("fiebre", typeof(UI2DSprite));
			fiebre.tag = "fiebre";
			return fiebre;
		};
		// The gauge's ball clone is tagged bola_tension. J8 counts these clones under the valve,
		// and the zoom test expects them gone after zooming out.
		Host.Prefabs["tensiometro_bola"] = () => new GameObject("tensiometro_bola") { tag = "bola_tension" };
		Host.SceneBuilder = level => Build();
		Application.LoadLevel(2);
		Host.Step();
		Host.Step();
	}

	void Build()
	{
		GameObject r = Make("UI Root", null, typeof(UIRoot), typeof(AnalyticsTimerItem));
		// The root timer gets an empty limits array.
		r.GetComponent<AnalyticsTimerItem>().timeLimits = new int[0];
		Make("Bkg", r);
		Make("slides", r, typeof(managerSlides));
		madre = Make("Madre", r, typeof(Animator), typeof(ManagerMadre), typeof(AudioSource));
		madre.tag = "Madre";
		Make("bebe", madre).tag = "bebe";
		// Mouth box sits at y 300. The heart boxes sit at y 100 and y -100 and the stretch marks
		// at y -300, the last three with side 50 or 100 and disabled at the start.
		Box(Make("Boca", madre), 0, 300);
		Box(Make("HeartMum", madre), 0, 100, 50).enabled = false;
		Box(Make("HeartSon", madre), 0, -100, 50).enabled = false;
		estrias = Make("rubia_barriga_estrias", Make("estrias", madre), typeof(UI2DSprite));
		Box(estrias, 0, -300, 100).enabled = false;
		Make("fiebres", madre).tag = "padreFiebre";
		pensamiento = Make("ecografia_pensamiento", r, typeof(Animation), typeof(ManagerSound));
		result = Make("result", pensamiento, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		Box(Make("ecografia_collider_neutral", r), 500, 500, 50).enabled = false;
		gauge = Make("tensiometro", r, typeof(Animation));
		valve = Make("tensiometro_valvula", r, typeof(Animation), typeof(ManagerTensiometro));
		// The valve is placed at x 2000, away from the mother's boxes.
		Box(valve, 2000, 0);
		valve.GetComponent<ManagerTensiometro>().valvula = valve.GetComponent<Animation>();
		pantalla = Make("estetoscopio_pantalla", r, typeof(Animation), typeof(PantallaEstetoscopio));
		barra = Make("barra_vitaminas", r, typeof(Animation));
		bascula = Make("bascula", r, typeof(Animation), typeof(ManagerBascula));
		bascula.GetComponent<ManagerBascula>().madreAnimator = madre.GetComponent<Animator>();
		// The probe starts at x -2000. J7 expects it at x 180 once the ultrasound view is in.
		probe = Tool("ecografo", r, -2000, typeof(Animation), typeof(UI2DSprite), typeof(ManagerEcografo));
		brillos = Make("brillos", r, typeof(Animation)).GetComponent<Animation>();
		brillos["brillos_estrias"].speed = 1; // the sparkles' one clip

		GameObject shelf = Make("herramientas", r);
		shelf.transform.localPosition = new Vector3(0, -5000, 0);
		string[] icons = { "m_bascula", "m_ecografo", "m_tensiometro" };
		Type[] kinds = { typeof(BasculaDraggable), typeof(EcografiaDraggable), typeof(TensiometroDraggable) };
		for (int i = 0; i < 3; i++)
			Tool(icons[i], shelf, 300 * i, typeof(Animator), typeof(UI2DSprite), kinds[i]).GetComponent<UIDragDropItem>().cloneOnDrag = true;
		// Shelf positions are stethoscope 900, thermometer 1200, pill slot 1500 and sponge 1800.
		// Tests assert tools return to these local positions, and the pill to its slot's origin,
		// after use.
		stetho = Tool("estetoscopio", shelf, 900, typeof(ManagerEstetoscopio));
		Make("collider_position", stetho).transform.localPosition = Vector3.zero;
		termo = Tool("termometro", shelf, 1200, typeof(Animation), typeof(ManagerTermometro));
		// A tall 100 by 300 box, so when held with lastHit at y 200 it reaches the mouth box at y
		// 300.
		termo.GetComponent<BoxCollider>().size = new Vector3(100, 300, 1);
		Make("base", termo, typeof(UI2DSprite));
		Make("collider_position", termo).transform.localPosition = Vector3.zero;
		GameObject slot = Make("slot_vitamina", shelf);
		slot.transform.localPosition = new Vector3(1500, 0, 0);
		pill = Tool("vitamina", slot, 0, typeof(UI2DSprite), typeof(ManagerVitaminas));
		sponge = Tool("esponja", shelf, 1800, typeof(ManagerSound), typeof(ManagerEsponjaScene2));
		sponge.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx_otros/sfx_esponja";
		ManagerEsponjaScene2 es = sponge.GetComponent<ManagerEsponjaScene2>();
		es.madreAnimator = madre.GetComponent<Animator>();
		es.estrias = estrias;
		es.brillos = brillos;

		ManagerMadre mm = madre.GetComponent<ManagerMadre>();
		mm.termBocadillo5 = Make("bocadillo5", r, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		mm.termBocadillo6 = Make("bocadillo6", r, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		mm.termLuz = luz = Make("luz", r, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		mm.managerVitaminas = pill.GetComponent<ManagerVitaminas>();
		mm.estrias = estrias.GetComponent<UI2DSprite>();
		pantalla.GetComponent<PantallaEstetoscopio>().managerDestino = stetho.GetComponent<ManagerEstetoscopio>();

		root = r.AddComponent<UIRootScene2>();
		root.herramientas = shelf;
		root.nextFlecha = Make("flecha", r, typeof(Animation));
		root.tensiometro_Valvula = valve;
		root.managerVitaminas = pill.GetComponent<ManagerVitaminas>();
		root.managerTensiometro = valve.GetComponent<ManagerTensiometro>();
		root.managerEcografo = probe.GetComponent<ManagerEcografo>();
		root.managerEstetoscopio = stetho.GetComponent<ManagerEstetoscopio>();
		root.managerBascula = bascula.GetComponent<ManagerBascula>();
		root.managerEsponja = es;
	}

	/// <summary>
	/// Places go at local (x, y, 0) and adds a square box of the given side, depth 1.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float size = 1)
	{
		go.transform.localPosition = new Vector3(x, y, 0);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, 1);
		return box;
	}

	/// <summary>A draggable tool: a body that physics moves while it is dragged.</summary>
	static GameObject Tool(string name, GameObject parent, float x, params Type[] types)
	{
		// Every tool gets a BoxCollider and Rigidbody before its own components, and sits at (x,
		// 0, 0) in its parent.
		GameObject go = Make(name, parent, new[] { typeof(BoxCollider), typeof(Rigidbody) }.Concat(types).ToArray());
		go.transform.localPosition = new Vector3(x, 0, 0);
		return go;
	}

	/// <summary>
	/// Name of the last clip played, or null if none has played.
	/// </summary>
	static string Last(GameObject go) { return go.GetComponent<Animation>().Played.LastOrDefault(); }

	static bool Is(GameObject go, string state) { return go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }

	/// <summary>Drags a tool icon of the shelf: a clone takes the drag, as on the device.</summary>
	static void DragIcon(string icon)
	{
		// Drags the shelf icon itself with no drop target. The step lets the clone and the icon's
		// state settle before the asserts.
		Drag(GameObject.Find(icon), null);
		Host.Step();
	}

	static string Sound(GameObject go) { return go.GetComponent<AudioSource>().Played.LastOrDefault(); }

	/// <summary>Presses and drags an item by delta, without letting go.</summary>
	static void Hold(GameObject item, Vector2 delta)
	{
		UICamera.Notify(item, "OnPress", true);
		UICamera.Notify(item, "OnDragStart", null);
		UICamera.Notify(item, "OnDrag", delta);
	}

	static void Release(GameObject item)
	{
		// Clearing the hovered object first makes the drag end over nothing, then the press ends.
		UICamera.hoveredObject = null;
		UICamera.Notify(item, "OnDragEnd", null);
		UICamera.Notify(item, "OnPress", false);
	}

	/// <summary>Drops the pill on the mouth.</summary>
	void GivePill()
	{
		// Points the hit at y 200, next to the mouth box. The pill test instead uses x 600 to miss
		// it.
		UICamera.lastHit.point = new Vector3(0, 200, 0);
		Hold(pill, Vector2.zero);
		Host.Step();
		Release(pill);
		Host.Step();
	}

	[Fact]
	public void J6ScaleShowsWeighsAndHides()
	{
		Load();
		DragIcon("m_bascula");
		Assert.Equal("bascula_entra", Last(bascula));
		Assert.True(Is(GameObject.Find("m_bascula"), "HideNow"));
		Assert.Null(GameObject.Find("m_bascula(Clone)"));
		// Zoom status 3 is the scale's view.
		Assert.Equal(3, root.statusCamera);

		bascula.SendMessage("OnPressBascula");
		Assert.Equal("bascula_activar", Last(bascula));
		Assert.True(Is(madre, "madre_termometro"));
		// The digits' end moves the mother to surprise, and releasing the scale resets it without
		// changing her state.
		bascula.SendMessage("finishAnimationDigitos");
		Assert.True(Is(madre, "madre_bascula_sorpresa"));
		bascula.SendMessage("OnReleaseBascula");
		Assert.Equal("bascula_reset", Last(bascula));
		Assert.True(Is(madre, "madre_bascula_sorpresa"));

		// Each move waits for the end of the clip before it (finishAnimation, an animation event).
		bascula.SendMessage("finishAnimation");
		DragIcon("m_bascula");
		Assert.Equal("bascula_sale", Last(bascula));
		// No finishAnimation follows bascula_sale, so this drag changes neither the view nor the
		// scale's clip.
		DragIcon("m_bascula");
		Assert.Equal(3, root.statusCamera);
		Assert.Equal("bascula_sale", Last(bascula));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J7UltrasoundHeldOnTheBellyShowsTheBabies()
	{
		Load();
		DragIcon("m_ecografo");
		// After 1.1 seconds the view is the ultrasound's (status 1) and the thought bubble enters.
		Host.Run(1.1f);
		Assert.Equal(1, root.statusCamera);
		Assert.Equal("boc_entrar", Last(pensamiento));
		Assert.Equal(new Vector3(180, 0, 0), probe.transform.localPosition);

		// Held at (320, 500) for 4.2 seconds the probe reaches the result on both the bubble and
		// its screen. The bubble keeps the result after release.
		Hold(probe, new Vector2(320, 500));
		Host.Run(4.2f);
		Assert.Equal("boc_result", Last(pensamiento));
		Assert.Equal("ecografo_pantalla_result", Last(probe));
		Release(probe);
		Host.Step();
		Assert.Equal("boc_result", Last(pensamiento));
		Assert.Equal("her_ecografo_pensamiento_twins_girl_boy", result.sprite2D.name);
		pensamiento.SendMessage("playSoundByCode");
		Assert.Equal("sfx_mnb2_vo_mom_theyretwinsaboyandagirl", Sound(pensamiento));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UltrasoundNeedsFourSecondsInOneContact()
	{
		Load();
		DragIcon("m_ecografo");
		Host.Run(1.1f);
		Hold(probe, new Vector2(320, 500));
		Host.Run(3);
		// Moving off after 3 seconds resets the bubble. Back on, 3 more seconds show the result,
		// and releasing resets both the bubble and the screen.
		UICamera.Notify(probe, "OnDrag", new Vector2(300, 0));
		Host.Step();
		Assert.Equal("boc_reset", Last(pensamiento));
		UICamera.Notify(probe, "OnDrag", new Vector2(-300, 0));
		Host.Run(3);
		Assert.Equal("boc_result", Last(pensamiento));
		Release(probe);
		Assert.Equal("boc_reset", Last(pensamiento));
		Assert.Equal("ecografo_pantalla_idle", Last(probe));
	}

	[Fact]
	public void UltrasoundResultFollowsTheBabies()
	{
		Load();
		// Each case is isTwin, isNina1, isNina2, the sprite suffix and the voice prefix. For one
		// baby the single cases differ only in isNina1 (true gives "girl", false gives "boy"). The
		// voice is matched by prefix only.
		foreach (var c in new[] { Tuple.Create(true, true, true, "twins_girls", "sfx_mnb2_vo_mom_theyretwinstwogirls"),
			Tuple.Create(true, false, false, "twins_boys", "sfx_mnb2_vo_mom_theyretwinstwoboys"),
			Tuple.Create(false, true, true, "girl", "sfx_mnb2_vo_mom_itsagirl_"), Tuple.Create(false, false, true, "boy", "sfx_mnb2_vo_mom_itsaboy_") })
		{
			SetStatic(typeof(UIManager), "isTwin", c.Item1);
			SetStatic(typeof(UIManager), "isNina1", c.Item2);
			SetStatic(typeof(UIManager), "isNina2", c.Item3);
			root.setResultEcografia();
			Assert.Equal("her_ecografo_pensamiento_" + c.Item4, result.sprite2D.name);
			pensamiento.SendMessage("playSoundByCode");
			Assert.StartsWith(c.Item5, Sound(pensamiento));
		}
	}

	[Fact]
	public void J8ValveClicksInflateTheGaugeUpTo12()
	{
		Load();
		DragIcon("m_tensiometro");
		Assert.Equal("tensiometro_aparecer", Last(gauge));
		Assert.False(valve.GetComponent<BoxCollider>().enabled);
		// The valve's collider turns on only after the gauge has appeared, so touches within the
		// first second would find it off.
		Host.Run(1.1f);
		Assert.True(valve.GetComponent<BoxCollider>().enabled);
		valve.SendMessage("touchValvula");
		valve.SendMessage("touchValvula");
		Assert.Equal("tensiometro_aparecer", Last(gauge));
		// 2 + 11 = 13 touches give four inflate clips and twelve balls, the cap.
		for (int i = 0; i < 11; i++) valve.SendMessage("touchValvula");
		Assert.Equal(new[] { "tensiometro_aparecer", "tensiometro_inflado_01", "tensiometro_inflado_02", "tensiometro_inflado_03", "tensiometro_inflado_04" },
			gauge.GetComponent<Animation>().Played);
		Assert.Equal(12, valve.transform.Cast<Transform>().Count(t => t.name == "tensiometro_bola(Clone)"));
		// Once finishedTouchValvula has been sent, the next touch resets the gauge.
		valve.SendMessage("finishedTouchValvula");
		valve.SendMessage("touchValvula");
		Assert.Equal("tensiometro_reset", Last(gauge));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J9StethoscopePlaysTheHeartItTouches()
	{
		Load();
		// The hit at y 100 puts the stethoscope on the mother's heart box. Each later -100 drag
		// moves it down, reaching the son's heart at y -100 on the second.
		UICamera.lastHit.point = new Vector3(0, 100, 0);
		Hold(stetho, Vector2.zero);
		Host.Step();
		Assert.Equal("estetoscopio_entrar", Last(pantalla));
		pantalla.SendMessage("finishAnimationEnter");
		Host.Step();
		Assert.Equal("estetos_latido_madre", Last(pantalla));
		Host.Run(1.1f);
		UICamera.Notify(stetho, "OnDrag", new Vector2(0, -100));
		Host.Run(1.1f);
		UICamera.Notify(stetho, "OnDrag", new Vector2(0, -100));
		Host.Step();
		Assert.Equal("estetos_latido_nino", Last(pantalla));
		Release(stetho);
		Host.Run(0.6f);
		// After release the son's heart collider is off again, and the stethoscope is back at x
		// 900 with its collider on.
		Assert.False(madre.transform.Find("HeartSon").GetComponent<BoxCollider>().enabled);
		pantalla.SendMessage("finishAnimationExit");
		Assert.Equal(new[] { "estetoscopio_entrar", "estetos_latido_madre", "estetos_reset", "estetos_latido_nino", "estetoscopio_salir", "estetos_reset" },
			pantalla.GetComponent<Animation>().Played);
		Assert.True(stetho.GetComponent<BoxCollider>().enabled);
		Assert.Equal(new Vector3(900, 0, 0), stetho.transform.localPosition);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J10ThermometerAtTheMouthShowsTheReading()
	{
		Load();
		// The first pass has no fever and the second adds one. The same reading then sounds ok and
		// then ko, and the light ends red.
		for (int use = 0; use < 2; use++)
		{
			if (use == 1) madre.SendMessage("addFiebre");
			UICamera.lastHit.point = new Vector3(0, 200, 0);
			Hold(termo, Vector2.zero);
			Host.Step();
			Assert.True(Is(madre, "madre_termometro_03"));
			Assert.Equal(0, termo.transform.Find("base").GetComponent<UI2DSprite>().alpha);
			// At 7.5 seconds the reading is not shown yet. By 8.1 seconds it shows and the mother
			// is back to idle2.
			Host.Run(7.5f);
			Assert.Equal("madre_termometro_03", madre.GetComponent<Animator>().Played.Last());
			Host.Run(0.6f);
			Assert.Equal("termometro_show", Last(termo));
			Assert.True(Is(madre, "idle2"));
			madre.SendMessage("reproducirSonidoTermometro");
			Assert.Equal(use == 0 ? "sfx_mnb2_termometro_ok" : "sfx_mnb2_termometro_ko", Sound(madre));
			Release(termo);
			Host.Run(1);
			Assert.Equal(new Vector3(1200, 0, 0), termo.transform.localPosition);
			Assert.True(termo.GetComponent<BoxCollider>().enabled);
		}
		Assert.Equal("termometro_luz_roja", luz.sprite2D.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J11VitaminsDrainIntoFeverThatPillsCure()
	{
		Load();
		// Over 30 idle seconds the vitamin bar drains and the mother gets a fever.
		Host.Run(30);
		Assert.Equal("vit_bajar_01", Last(barra));
		Assert.True(madre.GetComponent<Animator>().GetBool("tieneFiebre"));
		madre.SendMessage("addFiebre");
		UI2DSprite fiebre = GameObject.FindWithTag("fiebre").GetComponent<UI2DSprite>();
		Assert.Equal("termometro_luz_roja", luz.sprite2D.name);

		// Each pill raises the bar and fades the fever by about a third, 0.66 then 0.33. The third
		// removes it and turns the light green.
		GivePill();
		Assert.False(pill.GetComponent<UI2DSprite>().enabled);
		Assert.Equal("vit_subir_01", Last(barra));
		Assert.True(Is(madre, "acepta_vitaminas_02"));
		Assert.Equal(0.66f, fiebre.alpha);
		GivePill();
		Assert.True(Is(madre, "acepta_vitaminas"));
		Assert.Equal(0.33f, fiebre.alpha);
		GivePill();
		Assert.Equal("vit_subir_03", Last(barra));
		Assert.Null(GameObject.FindWithTag("fiebre"));
		Assert.False(madre.GetComponent<Animator>().GetBool("tieneFiebre"));
		Assert.Equal("termometro_luz_verde", luz.sprite2D.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J12SpongeFadesTheStretchMarks()
	{
		Load();
		Hold(sponge, Vector2.zero);
		Host.Run(1.1f);
		Assert.True(Is(madre, "madre_estrias_destape"));
		madre.SendMessage("activarEstrias");
		// One large drag brings the sponge over the belly. Ten rubs of ±400 then fade the marks
		// fully with nine sponge sounds and a single sparkle clip.
		UICamera.Notify(sponge, "OnDrag", new Vector2(-1800, 4100));
		for (int rub = 0; rub < 10; rub++)
		{
			Host.Step();
			UICamera.Notify(sponge, "OnDrag", new Vector2(0, 400));
			Host.Step();
			UICamera.Notify(sponge, "OnDrag", new Vector2(0, -400));
		}
		Assert.True(estrias.GetComponent<UI2DSprite>().alpha <= 0);
		Assert.Equal(9, sponge.GetComponent<AudioSource>().Played.Count);
		Assert.Equal(new[] { "brillos_estrias" }, brillos.Played);
		// Releasing covers the belly again and turns the marks' collider off.
		Release(sponge);
		Assert.True(Is(madre, "madre_estrias_taparse"));
		Assert.False(estrias.GetComponent<BoxCollider>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ZoomFollowsTheToolAndAShelfDragUndoesIt()
	{
		Load();
		DragIcon("m_tensiometro");
		Host.Run(1.1f);
		Transform bkg = root.transform.Find("Bkg");
		// The gauge's zoom scales background and mother by 3 and moves the background to (-773,
		// 1362).
		Assert.Equal(new Vector3(3, 3, 1), bkg.localScale);
		Assert.Equal(new Vector3(-773, 1362, 0), bkg.localPosition);
		Assert.Equal(new Vector3(3, 3, 1), madre.transform.localScale);
		valve.SendMessage("touchValvula");
		Assert.NotNull(GameObject.FindWithTag("bola_tension"));
		// A shelf drag zooms back to status 0 and undoes the gauge: it hides, its icon reappears,
		// the balls go, the valve's collider is off and the kicks are enabled.
		root.gameObject.SendMessage("startDropScroll");
		Host.Run(1.1f);
		Assert.Equal(0, root.statusCamera);
		Assert.Equal(Vector3.one, bkg.localScale);
		Assert.Equal(Vector3.one, madre.transform.localScale);
		Assert.Equal("tensiometro_desaparecer", Last(gauge));
		Assert.True(Is(GameObject.Find("m_tensiometro"), "Appear"));
		Assert.Null(GameObject.FindWithTag("bola_tension"));
		Assert.False(valve.GetComponent<BoxCollider>().enabled);
		Assert.True(madre.GetComponent<Animator>().GetBool("enablePataditas"));

		// The scale, touched in the sponge's zoom, shows once the view zooms out.
		Hold(sponge, Vector2.zero);
		Host.Run(1.1f);
		Assert.Equal(4, root.statusCamera);
		// The scale touched in the sponge's zoom (status 4) is not shown at once. It enters only
		// once the zoom-out has finished.
		root.gameObject.SendMessage("touchBascula", bascula);
		Assert.NotEqual("bascula_entra", Last(bascula));
		Host.Run(1.1f);
		Assert.Equal(Vector3.one, bkg.localScale);
		Assert.Equal(Vector3.one, madre.transform.localScale);
		Assert.Equal("bascula_entra", Last(bascula));
	}

	[Fact]
	public void ThermometerNeedsEightSecondsInOneContact()
	{
		Load();
		UICamera.lastHit.point = new Vector3(0, 200, 0);
		Hold(termo, Vector2.zero);
		Host.Run(5);
		// Moving off after 5 seconds drops the mother back to madre_termometro. Back on, 5 more
		// seconds reach madre_termometro_03 again but no reading.
		UICamera.Notify(termo, "OnDrag", new Vector2(300, 0));
		Host.Step();
		Assert.True(Is(madre, "madre_termometro"));
		Assert.Equal("termometro_show", Last(termo));
		UICamera.Notify(termo, "OnDrag", new Vector2(-300, 0));
		Host.Run(5);
		Assert.True(Is(madre, "madre_termometro_03"));
		// Let go early: the thermometer rests on the shelf and is not released again there.
		Release(termo);
		Host.Run(5);
		Assert.True(Is(madre, "idle2"));
		// termometro_show played twice, once at each time the thermometer was taken off, while it
		// stays at its shelf position.
		Assert.Equal(2, termo.GetComponent<Animation>().Played.Count(n => n == "termometro_show"));
		Assert.Equal(new Vector3(1200, 0, 0), termo.transform.localPosition);
	}

	[Fact]
	public void PillMissingTheMouthGoesBackAndAFullBarRefusesIt()
	{
		Load();
		Host.Run(1);
		// The pill dropped at x 600 misses the mouth. It returns to its slot hidden and the bar
		// does not rise.
		UICamera.lastHit.point = new Vector3(600, 200, 0);
		Hold(pill, Vector2.zero);
		Host.Step();
		Release(pill);
		Host.Run(0.6f);
		Assert.Equal(Vector3.zero, pill.transform.localPosition);
		Assert.False(pill.GetComponent<UI2DSprite>().enabled);
		Assert.DoesNotContain("vit_subir_02", barra.GetComponent<Animation>().Played);
		GivePill();
		GivePill();
		GivePill();
		Assert.Equal("vit_subir_04", Last(barra));
		// With the bar at vit_subir_04 a fourth pill is refused and the bar stays there.
		GivePill();
		Assert.True(Is(madre, "rechaza_vitaminas2"));
		Assert.Equal("vit_subir_04", Last(barra));
	}
}

