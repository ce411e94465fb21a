/*
 * Drives the care scene's pages through simulated UI events and checks animator states, animation
 * queues, object parents and collider flags. CareTest.Load registers soil prefab factories,
 * installs a scene builder that creates the hierarchy the scene scripts look up, loads level 5 and
 * steps two frames. After that, each test reaches the objects only through UICamera.Notify,
 * SendMessage and Host stepping. Hold, MoveTo and Drop replay a press, drag and release, with the
 * drag delta set to the world offset to the target so the item lands on it before physics runs.
 * The protected fields are filled by the builder and hold nothing until Load has run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 5 (Scene4CunitaBebe) as its scripts look it up: the UI Root, the zones (the room
/// is lunchZone), the tool strip, one baby with its nappy, mouth, hand and bath overlays.</summary>
public abstract class CareTest : GameTest
{
	/// <summary>
	/// Assigned inside the SceneBuilder lambda when level 5 loads, so they are null before Load and
	/// are rebuilt on every Load.
	/// </summary>
	protected GameObject root, lunch, tools, baby, panal, boca, mano, dark, mecer, cuna, lamp;
	protected Animator bebe;

	/// <summary>Loads level 5 on a page (1 kitchen, 2 room, 3 bath); more builds the test's own objects.</summary>
	protected void Load(int page, Action more = null)
	{
		// Both statics are set before the level loads, so the scene reads a single baby and the
		// requested page rather than values left by an earlier test.
		SetStatic(typeof(UIManager), "isTwin", false);
		UIManager.currentSceneCunitaBaby = page;
		// Each factory makes a particula_caca child under a new object named pipi or caca and
		// returns that parent, so the first test can strip "(Clone)" from the spawned soil's name
		// to learn its kind.
		foreach (string kind in new[] { "pipi", "caca" })
			Host.Prefabs["Prefabs/" + kind] = () => Make("particula_caca", new GameObject(kind)).transform.parent.gameObject;
		Host.SceneBuilder = level =>
		{
			root = Make("UI Root", null, typeof(UIRoot), typeof(AudioSource), typeof(AnalyticsTimerItem));
			Make("slides");
			Make("anclanjeAlimentos");
			GameObject kitchen = Make("roomZone", root), bath = Make("bathZone", root);
			lunch = Make("lunchZone", root, typeof(Animation));
			cuna = Make("cunaPadre", Make("habitacion", lunch), typeof(Animation));
			lamp = Make("child", Make("btnLamparita", lunch), typeof(Animation), typeof(BoxCollider), typeof(UIButtonMessage));
			// The lamp starts unclickable; the lamp test runs six seconds and then expects this
			// collider enabled with lampara_loop as the last clip.
			lamp.collider.enabled = false;
			Button(lamp, root, "touchLampara");
			tools = Make("herramientas", root, typeof(UIScrollView));
			dark = Make("oscuridad", root, typeof(AudioSource));
			dark.SetActive(false);
			mecer = Make("colliderMecer", lunch, typeof(BoxCollider), typeof(ManagerMecer));
			// The rocking area stays off until the lamp darkens the room; the lamp test checks it
			// is on after the click and off again when the light returns.
			mecer.collider.enabled = false;
			ManagerMecer mm = mecer.GetComponent<ManagerMecer>();
			mm.cuna = cuna;
			mm.tutorial = Make("tutorial", lunch);
			// With velocidad 20, the tests expect a sideways drag of 10 to give mecer_cuna speed
			// 0.5 and one of -60 to give speed 1.
			mm.velocidad = 20;
			// The tagged wrapper is what gets reparented: the tests compare
			// baby.transform.parent.parent with cuna in the dark and with root once the light is
			// back.
			GameObject b = Make("bebe", root);
			b.tag = "bebe";
			baby = Make("nino_negro", b, typeof(Animator), typeof(ManagerBebe));
			baby.tag = "nino_negro";
			bebe = baby.GetComponent<Animator>();
			ManagerBebe mb = baby.GetComponent<ManagerBebe>();
			mb.silla = Make("silla", baby);
			mb.babero = Make("babero", baby);
			mb.suciedad_boca = Make("suciedad_boca", baby);
			mb.pantalla = Make("pantalla", root);
			// Nappy, mouth and hand sit 300 units apart around the origin, so an item dragged onto
			// one part does not also reach another.
			panal = Part("panal", baby, 0, -300, "panal", typeof(Animator), typeof(ManagerPanal), typeof(UIButtonMessage));
			Button(panal, null, "OnTap");
			Make("panal", panal);
			GameObject open = Make("panal_abierto", panal);
			Make("pipi", open);
			ManagerPanal mp = panal.GetComponent<ManagerPanal>();
			mp.cacaSprite = Make("caca", open, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
			mp.animatorBebe = bebe;
			mb.mPanal = mp;
			boca = Part("boca", baby, 0, 300, "boca_nino", typeof(ManagerBoca));
			boca.GetComponent<ManagerBoca>().bebe = baby;
			mano = Part("colliderMano", Make("mano", baby), 300, 0, "mano_bebe");
			// Creation order fixes each tool's x: 1_panal at 5300, 1_chupete at 5600, 1_sonajero
			// at 5900.
			Tool("1_panal", typeof(MenuItemDraggable));
			Tool("1_chupete", typeof(ChupeteDraggable)).tag = "chupete";
			Tool("1_sonajero", typeof(SonajeroDraggable));
			// The test's extra objects are created before UIRootScene4 is added, so they already
			// exist when the scene script is attached.
			if (more != null) more();
			// The zone fields are assigned only after AddComponent, once every object they point
			// to has been built.
			UIRootScene4 scene = root.AddComponent<UIRootScene4>();
			scene.lunchZone = lunch;
			scene.roomZone = kitchen;
			scene.bathZone = bath;
			scene.herramientas = tools;
			scene.oscuridad = dark;
			scene.colliderMecer = mecer;
		};
		Application.LoadLevel(5);
		Host.Step();
		Host.Step();
	}

	/// <summary>A part with a box collider and a tag at a world position (its parents sit at the origin).</summary>
	protected static GameObject Part(string name, GameObject parent, float x, float y, string tag, params Type[] types)
	{
		GameObject go = Make(name, parent, types);
		// A box collider is added only when the listed types did not already bring a collider.
		if (go.collider == null) go.AddComponent<BoxCollider>();
		// Because the parents sit at the origin, this world position equals the local one, which
		// MoveTo relies on when it computes the drag offset.
		go.transform.position = new Vector3(x, y, 0);
		go.tag = tag;
		return go;
	}

	/// <summary>An item of the tool strip, away from the baby.</summary>
	protected GameObject Tool(string name, params Type[] types)
	{
		// The Rigidbody and collider let physics register contact with the parts; the sprite lets
		// the room test check that the pacifier is visible again after it is dropped.
		GameObject go = Make(name, tools, typeof(Rigidbody), typeof(BoxCollider), typeof(UI2DSprite));
		foreach (Type t in types) go.AddComponent(t);
		// childCount already includes this new tool, so the first one sits at 5000 + 300 × 1 =
		// 5300, well away from every part.
		go.transform.localPosition = new Vector3(5000 + 300 * tools.transform.childCount, 0, 0);
		return go;
	}

	protected static UIButtonMessage Button(GameObject go, GameObject target, string function)
	{
		// Reuses a UIButtonMessage the object already has, as lamp and panal do, instead of adding
		// a second one.
		UIButtonMessage m = go.GetComponent<UIButtonMessage>() ?? go.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		return m;
	}

	/// <summary>A menu button named after the choice, sending its message to target.</summary>
	protected static void Choose(string name, GameObject target, string function)
	{
		// The receiving script reads the clicked object's name, which is why the tests expect
		// sprites and sounds named exactly after the choice, such as osito.
		UICamera.Notify(Button(new GameObject(name), target, function).gameObject, "OnClick", null);
	}

	/// <summary>Presses an item, starts dragging it and moves it onto target; physics runs one frame.</summary>
	protected static void Hold(GameObject item, GameObject target)
	{
		UICamera.Notify(item, "OnPress", true);
		UICamera.Notify(item, "OnDragStart", null);
		MoveTo(item, target);
	}

	protected static void MoveTo(GameObject item, GameObject target)
	{
		// The offset ignores z; for example, the pacifier at (5600, 0) dragged to boca at (0, 300)
		// gets a delta of (-5600, 300).
		UICamera.Notify(item, "OnDrag", (Vector2)(target.transform.position - item.transform.position));
		Host.Step();
	}

	protected static void Drop(GameObject item)
	{
		// Clearing the hovered object first means the drag end is not reported as a drop onto
		// whatever was last hovered.
		UICamera.hoveredObject = null;
		UICamera.Notify(item, "OnDragEnd", null);
		UICamera.Notify(item, "OnPress", false);
	}

	protected static bool Is(Animator a, string state)
	{
		// Only layer 0 of the animator is checked.
		return a.GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	/// <summary>
	/// Looks up a tool made by Load; an unknown name makes Find return null and this line throw.
	/// </summary>
	protected GameObject Tool(string name) { return tools.transform.Find(name).gameObject; }
}

/// <summary>J21 to J23: the room, page 2 of scene 5.</summary>
public class RoomTests : CareTest
{
	/// <summary>J21: the baby soils the nappy; dragging a new nappy opens it and changes it.</summary>
	[Fact]
	public void DirtyNappyOpensForANewOneThatChangesIt()
	{
		Load(2);
		// A single addPipi spawns one soil prefab under panal/panal, and its kind decides which
		// panal_abierto child has to be shown.
		baby.SendMessage("addPipi");
		Host.Step();
		Transform soil = panal.transform.Find("panal");
		string kind = soil.GetChild(0).name.Replace("(Clone)", "");
		Assert.True(panal.transform.Find("panal_abierto/" + kind).gameObject.activeSelf);
		Assert.True(bebe.GetBool("bebeMeado"));

		GameObject nappy = Tool("1_panal");
		Hold(nappy, panal);
		// A single Hold frame has to record both the opening and the change, in that order.
		Assert.Equal(new[] { "Abrir", "Cambiar" }, panal.GetComponent<Animator>().Played.ToArray());
		Assert.Equal(1f, panal.GetComponent<ManagerPanal>().cacaSprite.alpha);
		Assert.False(bebe.GetBool("bebeMeado"));
		Drop(nappy);
		// After the drop the nappy is back in the tool strip, not attached to the baby.
		Assert.Equal(tools.transform, nappy.transform.parent);
		panal.SendMessage("destroyPrefabPipi");
		// The step lets the soil destroyed by destroyPrefabPipi actually leave the hierarchy
		// before its children are counted.
		Host.Step();
		Assert.Equal(0, soil.childCount);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>J22: pacifier and rattle reach the baby; the toy, the mobile, tickling and a balloon
	/// amuse it; the crib, sheet and floor take the sprite of the button that names them.</summary>
	[Fact]
	public void RoomItemsAmuseTheBabyAndTheDecorChanges()
	{
		GameObject toy = null, movil = null, belly = null, globo = null, crib = null, sheet = null, floor = null;
		foreach (string name in new[] { "movil_2", "movil_3" })
			Host.Prefabs["Prefabs/" + name] = () => { GameObject m = new GameObject(name, typeof(Animation)); m.animation["gira_" + name].speed = 1; m.AddComponent<BoxCollider>().size = new Vector3(400, 300, 1); return m; };
		Load(2, () =>
		{
			toy = Make("juguete", lunch, typeof(UI2DSprite), typeof(Animation), typeof(AudioSource), typeof(ManagerJuguete));
			movil = Make("movil", lunch, typeof(AudioSource), typeof(ManagerMovil), typeof(UIButtonMessage));
			movil.GetComponent<ManagerMovil>().clipsRandom = "Sounds/fx_otros/movil_;1,2";
			Button(movil, null, "touchMovil");
			belly = Make("cosquillas", baby, typeof(ManagerRisa));
			belly.GetComponent<ManagerRisa>().animatorBebe = bebe;
			globo = Make("globo_rojo", lunch, typeof(UI2DSprite), typeof(Animation), typeof(AudioSource), typeof(BoxCollider), typeof(TouchGlobo));
			Button(globo, null, "touch");
			globo.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/globo_rojo");
			crib = Decor<ManagerCuna>("cunas/cuna_1");
			sheet = Decor<ManagerSabana>("sabanas/sabana_1");
			floor = Decor<ManagerSuelo>("suelos/suelo_1");
		});
		GameObject chupete = Tool("1_chupete");
		Hold(chupete, boca);
		Assert.True(Is(bebe, "chupa_chupete"));
		Drop(chupete);
		Assert.True(chupete.GetComponent<UI2DSprite>().enabled);
		GameObject sonajero = Tool("1_sonajero");
		Hold(sonajero, mano);
		Drop(sonajero);
		Assert.True(Is(bebe, "coge_sonajero"));

		Choose("osito", toy, "changeJuguete");
		Assert.Equal("osito", toy.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal(new[] { "fx_osito" }, toy.GetComponent<AudioSource>().Played.ToArray());
		UICamera.Notify(toy, "OnPress", true);
		UICamera.Notify(toy, "OnDragStart", null);
		Assert.True(Is(bebe, "bebe_sonrie") && bebe.GetBool("bebeSonrie"));
		Drop(toy);
		Choose("movil_2", movil, "setMovil");
		Assert.Equal(new Vector3(400, 300, 1), movil.GetComponent<BoxCollider>().size);
		// The baby is reset to idle so that the smile asserted next can only come from clicking
		// the mobile.
		bebe.Play("bebe_idle");
		UICamera.Notify(movil, "OnClick", null);
		Assert.True(Is(bebe, "bebe_sonrie"));
		// The clip is listed twice: once when movil_2 is chosen and again on the click.
		Assert.Equal(new[] { "gira_movil_2", "gira_movil_2" }, movil.GetComponentInChildren<Animation>().Played.ToArray());
		Animation first = movil.GetComponentInChildren<Animation>();
		Choose("movil_3", movil, "setMovil");
		// Picking movil_3 leaves the first mobile's record at two clips, and only the newest child
		// plays gira_movil_3.
		Assert.Equal(2, first.Played.Count);
		Assert.Equal(new[] { "gira_movil_3" }, movil.GetComponentsInChildren<Animation>().Last().Played.ToArray());

		UICamera.Notify(belly, "OnDrag", new Vector2(5, 0));
		Assert.True(Is(bebe, "bebe_cosquillas"));
		UICamera.Notify(belly, "OnPress", false);
		// The baby returns to idle within 0.6 seconds of releasing the tickle.
		Host.Run(0.6f);
		Assert.True(Is(bebe, "bebe_idle"));
		UICamera.Notify(globo, "OnClick", null);
		Assert.Equal("globo_rojo_explotado", globo.GetComponent<UI2DSprite>().sprite2D.name);
		// The burst sprite lasts under 0.2 seconds before the balloon goes back to its normal
		// sprite and clip.
		Host.Run(0.2f);
		Assert.Equal("globo_rojo", globo.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.True(globo.GetComponent<Animation>().IsPlaying("globo_rojo"));

		Choose("cuna_3", crib, "changeCuna");
		Choose("sabana_2", sheet, "changeSabana");
		Choose("suelo_4", floor, "changeSuelo");
		Assert.Equal(new[] { "cuna_3", "sabana_2", "suelo_4" }, new[] { crib, sheet, floor }.Select(d => d.GetComponent<UI2DSprite>().sprite2D.name));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>J23: the lamp darkens the room and puts the babies in the crib; rocking sends them
	/// to sleep; light back on wakes them.</summary>
	[Fact]
	public void LampAndRockingPutTheBabyToSleepAndLightWakesIt()
	{
		Load(2);
		Host.Run(6f);
		Assert.True(lamp.collider.enabled);
		Assert.Equal("lampara_loop", lamp.animation.Played.Last());
		UICamera.Notify(lamp, "OnClick", null);
		Assert.True(dark.activeSelf && dark.GetComponent<AudioSource>().isPlaying);
		// Root audio is muted in the dark and set back to 0.7 when the light returns.
		Assert.Equal(0f, root.GetComponent<AudioSource>().volume);
		Assert.Equal(cuna.transform, baby.transform.parent.parent);
		Assert.False(Tool("1_panal").collider.enabled || panal.GetComponent<UIButtonMessage>().enabled);
		Assert.True(mecer.collider.enabled);

		UICamera.Notify(mecer, "OnPress", true);
		Assert.True(Is(bebe, "adormeciendo_2"));
		UICamera.Notify(mecer, "OnDrag", new Vector2(10, 2));
		Assert.True(cuna.animation.IsPlaying("mecer_cuna"));
		Assert.Equal(0.5f, cuna.animation["mecer_cuna"].speed);
		// The baby is forced into durmiendo so that the release below meets a sleeping baby and
		// sets despertar.
		bebe.Play("durmiendo");
		UICamera.Notify(mecer, "OnPress", false);
		Assert.Equal(0f, cuna.animation["mecer_cuna"].speed);
		Assert.True(Is(bebe, "durmiendo") && bebe.GetBool("despertar"));

		UICamera.Notify(lamp, "OnClick", null);
		Assert.False(dark.activeSelf);
		Assert.Equal(0.7f, root.GetComponent<AudioSource>().volume);
		Assert.Equal(root.transform, baby.transform.parent.parent);
		Assert.StartsWith("despertarse_", bebe.Played.Last());
		Assert.True(Tool("1_panal").collider.enabled && !mecer.collider.enabled);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>J21 rules: a tap opens and closes only a dirty nappy (in the kitchen, where the code
	/// takes taps); soil does not stack; another item does not change it; a page change closes it.</summary>
	[Fact]
	public void NappyTapsSoilAndChangeRules()
	{
		Load(1);
		Animator a = panal.GetComponent<Animator>();
		// This click lands on a clean nappy and records nothing, so the expected list starts with
		// the Abrir caused by a tap after soiling.
		UICamera.Notify(panal, "OnClick", null);
		baby.SendMessage("addPipi");
		baby.SendMessage("addPipi");
		// The second addPipi adds no second soil object.
		Assert.Equal(1, panal.transform.Find("panal").childCount);
		UICamera.Notify(panal, "OnClick", null);
		UICamera.Notify(panal, "OnClick", null);
		UICamera.Notify(panal, "OnClick", null);
		GameObject chupete = Tool("1_chupete");
		// Dragging the pacifier onto the nappy must add no animation.
		Hold(chupete, panal);
		Drop(chupete);
		Assert.Equal(new[] { "Abrir", "Cerrar", "Abrir" }, a.Played.ToArray());
		Assert.True(bebe.GetBool("bebeMeado"));
		UIManager.currentSceneCunitaBaby = 3;
		root.SendMessage("getCurrentPage", 3);
		UICamera.Notify(panal, "OnClick", null);
		// The page change and the tap on page 3 together add just one Cerrar.
		Assert.Equal(new[] { "Abrir", "Cerrar", "Abrir", "Cerrar" }, a.Played.ToArray());
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>J23 rules: only a mostly sideways drag rocks, faster for a longer one; a new press
	/// leaves a sleeping baby asleep; its sleep loops count down to waking.</summary>
	[Fact]
	public void RockingSpeedAndSleepLoops()
	{
		Load(2);
		UICamera.Notify(lamp, "OnClick", null);
		UICamera.Notify(mecer, "OnPress", true);
		int loops = bebe.GetInteger("loopDormir");
		// The press picks a loop count between 2 and 4, which the loop at the end counts down.
		Assert.InRange(loops, 2, 4);
		// A drag of (5, 30) is mostly vertical, so the crib does not start rocking.
		UICamera.Notify(mecer, "OnDrag", new Vector2(5, 30));
		Assert.False(cuna.animation.isPlaying);
		UICamera.Notify(mecer, "OnDrag", new Vector2(-60, 0));
		Assert.Equal(1f, cuna.animation["mecer_cuna"].speed);
		bebe.Play("durmiendo");
		UICamera.Notify(mecer, "OnPress", false);
		// Pressing again while durmiendo plays must not wake the baby.
		UICamera.Notify(mecer, "OnPress", true);
		// With loops = 3, two finished callbacks leave loopDormir at 1 and the baby still asleep;
		// the next callback wakes it.
		for (int i = 1; i < loops; i++) baby.SendMessage("durmiendoAnimationFinished");
		Assert.True(Is(bebe, "durmiendo") && bebe.GetInteger("loopDormir") == 1);
		baby.SendMessage("durmiendoAnimationFinished");
		Assert.StartsWith("despertarse_", bebe.Played.Last());
	}

	GameObject Decor<T>(string sprite) where T : Component
	{
		// The object is named after its component type, and its sprite is preset so the later
		// choice visibly replaces it.
		GameObject go = Make(typeof(T).Name, lunch, typeof(UI2DSprite), typeof(T));
		go.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/" + sprite);
		return go;
	}
}
