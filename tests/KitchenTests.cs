/*
 * Drives the kitchen page of scene 5 with simulated press and drag notifications and checks the
 * baby animations, table layout, blender, spoon and napkin. Kitchen sets the page, registers the
 * cup prefab and Build as the scene builder, then loads level 5. Build creates the objects the
 * kitchen components look up, wires their references, and keeps them in fields so the tests can
 * assert on them. Grab, Onto, Away and Release imitate a drag gesture in that order. Onto, Away
 * and Release each step one frame, so their effects are visible to the next assertion. State reads
 * the last state an Animator played.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J18–J20: scene 5, page 1, the kitchen: bottle; blender, puree, spoon and plate; napkin.</summary>
public class KitchenTests : GameTest
{
	/// <summary>
	/// Build fills these on each Kitchen call, so they are null until Kitchen has run.
	/// </summary>
	GameObject mouth, herramientas, bottle, papilla, batidora, menu, mantelPapilla, mantelBatidora, platoPapilla, platoBatidora, blender, cup, food, spoon, napkin, stain;
	/// <summary>
	/// Index 0 is the baby that owns the mouth target. Index 1 has no mouth object and is only
	/// checked for the animation it plays.
	/// </summary>
	readonly Animator[] babies = new Animator[2];

	/// <summary>Loads scene 5 on page 1 (the kitchen) with the objects the kitchen's scripts look up,
	/// and runs its first frame.</summary>
	void Kitchen()
	{
		// This is set before the level loads, so the kitchen page is already selected when the
		// scene's components start.
		UIManager.currentSceneCunitaBaby = 1;
		// This factory is used when food is dropped into the cup. J19 finds its clone under the
		// cup's Transform.
		Host.Prefabs["Prefabs/alimento_vaso_batidora"] = () => Make("alimento_vaso_batidora", null, typeof(UI2DSprite));
		// The builder ignores the level index, so whatever level is loaded gets this kitchen.
		Host.SceneBuilder = level => Build();
		Application.LoadLevel(5);
		// One step completes the load and the second runs the scene's first frame, the same pair
		// that Go uses in the navigation tests.
		Host.Step();
		Host.Step();
	}

	void Build()
	{
		// The stain is a child of this object, and both baby managers and the napkin hold a
		// reference to this same object.
		GameObject pantalla = Make("pantalla");
		// The stain starts with its collider off. J20 expects the collider to be off again after
		// the napkin is released.
		stain = Target("mancha_1", pantalla, -400, -900, 200, typeof(UI2DSprite), typeof(AnimatedAlpha));
		stain.collider.enabled = false;
		// The babies' Start (speed 0) comes before the root's, which starts their animators.
		for (int i = 0; i < 2; i++)
		{
			// Each baby is a parent tagged "bebe" with a "nino_negro" child that carries the
			// Animator and ManagerBebe.
			GameObject bebe = Make("bebe" + i);
			bebe.tag = "bebe";
			GameObject nino = Make("nino_negro", bebe, typeof(Animator), typeof(ManagerBebe));
			nino.tag = "nino_negro";
			ManagerBebe manager = nino.GetComponent<ManagerBebe>();
			manager.suciedad_boca = Make("suciedad_boca", nino);
			manager.pantalla = pantalla;
			// This is the diaper manager. The drinking test sets its actualStatus to Removed to
			// undress the baby.
			manager.mPanal = Make("panal", nino, typeof(ManagerPanal)).GetComponent<ManagerPanal>();
			// The Animator is stored so that State can read its list of played states.
			babies[i] = nino.GetComponent<Animator>();
		}
		// The mouth is a 300 x 300 collider offset by (300, 300) under baby 0. It starts disabled,
		// and J18 expects grabbing the bottle to enable it and pulling the bottle away to disable
		// it again.
		mouth = Target("boca", babies[0].gameObject, 300, 300, 200, typeof(ManagerBoca));
		mouth.tag = "boca_nino";
		mouth.collider.enabled = false;
		mouth.GetComponent<ManagerBoca>().bebe = babies[0].gameObject;

		GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(AnalyticsTimerItem), typeof(UIRootScene4));
		UIRootScene4 scene = root.GetComponent<UIRootScene4>();
		scene.lunchZone = Make("lunchZone", root);
		scene.roomZone = Make("roomZone", root);
		scene.bathZone = Make("bathZone", root);
		// The chained assignment gives UIRootScene4 and the field the same shelf object. The
		// bottle, spoon, napkin and both table tools sit on it.
		scene.herramientas = herramientas = Make("herramientas", root, typeof(UIScrollView));
		Make("slides");

		ManagerMesa mesa = Make("mesa", root, typeof(ManagerMesa)).GetComponent<ManagerMesa>();
		// The menu starts at y 800. The tests read its UIAnchor offset: 2 after the bottle is
		// grabbed, -1.13 once the blender is on the table.
		mesa.menuAlimentos = menu = Make("menuAlimentos", root, typeof(UIAnchor));
		menu.transform.localPosition = new Vector3(0, 800, 0);
		// Both cloths start at x -3000. The table test expects the active cloth to move to x 0 and
		// back to -3000.
		mesa.mantel_papilla = mantelPapilla = Target("mantel_papilla", root, -3000, 0, 300);
		Make("mantel_papilla_tela", mantelPapilla);
		mesa.mantel_batidora = mantelBatidora = Target("mantel_batidora", root, -3000, 0, 300);
		// The puree plate hangs under its cloth and starts inactive. The blender plate sits under
		// the root at (300, -400).
		mesa.comidaPapilla = platoPapilla = Target("comidaPapilla", mantelPapilla, 0, 0, 400, typeof(ManagerPlato));
		platoPapilla.SetActive(false);
		mesa.comidaBatidora = platoBatidora = Target("comidaBatidora", root, 300, -400, 400, typeof(ManagerPlato));
		// Both plates start at scale zero. A filled plate is expected at 1.4, and each spoonful
		// lowers it (1.2, 1, 0.8, 0.6, then 0).
		platoPapilla.transform.localScale = platoBatidora.transform.localScale = Vector3.zero;
		// Each tool knows the table and its own cloth. They sit on the shelf at x 0 and 150.
		mesa.papilla = papilla = Tool("papilla", 0, mesa, mantelPapilla);
		mesa.batidora = batidora = Tool("batidora", 150, mesa, mantelBatidora);

		blender = Make("batidora_vaso", root, typeof(Animator), typeof(ManagerBatidora));
		blender.transform.localPosition = new Vector3(-400, -400, 0);
		ManagerBatidora manager2 = blender.GetComponent<ManagerBatidora>();
		manager2.BtnON = Make("BtnON", blender, typeof(UI2DSprite));
		// The ON sprite starts hidden. The blender tests expect it shown while the blender runs
		// and hidden again after showBatidoraHerramienta.
		manager2.BtnON.GetComponent<UI2DSprite>().enabled = false;
		manager2.BtnOFF = Make("BtnOFF", blender, typeof(UI2DSprite));
		// This 200-unit collider is the drop target for food. Its Transform is where an added
		// ingredient appears.
		cup = Target("alimentos", blender, 0, 0, 200);
		manager2.alimentosVaso = cup.transform;
		manager2.managerMesa = mesa;
		manager2.comidaPlato = platoBatidora;
		mesa.animatorBatidora = blender.GetComponent<Animator>();
		food = Item("fresa", menu, 0, 0, typeof(AudioSource), typeof(AlimentoDragMenu));
		// The sprite is loaded so J19 can check that the name "fresa" is carried over to the copy
		// in the cup.
		food.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/menu/fresa");

		bottle = Item("biberon", herramientas, 300, 0, typeof(ManagerBiberon));
		bottle.tag = "biberon";
		bottle.GetComponent<ManagerBiberon>().managerMesa = mesa;
		// The spoon's food sprite starts at alpha 0. A full spoon is expected at alpha 1 and an
		// emptied one back at 0.
		spoon = Item("batidora_cuchara", herramientas, 450, 0, typeof(AudioSource), typeof(CucharaDraggable));
		UI2DSprite comida = Make("comida", spoon, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		comida.alpha = 0f;
		spoon.GetComponent<CucharaDraggable>().spriteComida = comida;
		napkin = Item("servilleta", herramientas, 600, 0, typeof(ManagerSound), typeof(ServilletaDraggable));
		// J20 expects the napkin's AudioSource to have played "limpiar" after one wipe.
		napkin.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx/limpiar";
		// This sprite is expected to show while the napkin is held and to hide on release.
		Make("child", napkin, typeof(UI2DSprite));
		ServilletaDraggable servilleta = napkin.GetComponent<ServilletaDraggable>();
		servilleta.pantalla = pantalla;
		servilleta.rollo = Make("rollo", napkin, typeof(Animation)).GetComponent<Animation>();
		servilleta.rollo["rollo"].speed = 1f; // the roll's clip, which Play() plays
	}

	/// <summary>A collider of size w x w at (x, y) under parent.</summary>
	static GameObject Target(string name, GameObject parent, float x, float y, float w, params Type[] types)
	{
		// BoxCollider is put first and the caller's types follow. The collider is w x w with a
		// depth of 1.
		GameObject go = Make(name, parent, new[] { typeof(BoxCollider) }.Concat(types).ToArray());
		go.transform.localPosition = new Vector3(x, y, 0);
		go.GetComponent<BoxCollider>().size = new Vector3(w, w, 1);
		return go;
	}

	/// <summary>A draggable item: sprite, body and a 100 x 100 collider.</summary>
	static GameObject Item(string name, GameObject parent, float x, float y, params Type[] types)
	{
		// Every item gets a sprite and a Rigidbody ahead of the caller's types, with a fixed
		// collider width of 100.
		return Target(name, parent, x, y, 100, new[] { typeof(UI2DSprite), typeof(Rigidbody) }.Concat(types).ToArray());
	}

	/// <summary>
	/// This reads the herramientas field, so it only works after Build has assigned the shelf.
	/// </summary>
	GameObject Tool(string name, float x, ManagerMesa mesa, GameObject mantel)
	{
		GameObject go = Item(name, herramientas, x, 0, typeof(ManagerPapillaYBatidora));
		go.GetComponent<ManagerPapillaYBatidora>().managerMesa = mesa;
		go.GetComponent<ManagerPapillaYBatidora>().suMantel = mantel;
		return go;
	}

	/// <summary>
	/// The press is sent before the drag start, in the order a real touch produces them. No frame
	/// is stepped, so J18 can check what the press alone enables, such as the mouth collider.
	/// </summary>
	static void Grab(GameObject item)
	{
		UICamera.Notify(item, "OnPress", true);
		UICamera.Notify(item, "OnDragStart", null);
	}

	/// <summary>Drags a held item onto a target's position and runs a frame.</summary>
	static void Onto(GameObject item, GameObject target)
	{
		// The delta is the target's world position minus the item's. The cast to Vector2 drops z.
		UICamera.Notify(item, "OnDrag", (Vector2)(target.transform.position - item.transform.position));
		Host.Step();
	}

	static void Away(GameObject item)
	{
		// A fixed 500-unit drag along x pulls the item off whatever it was over.
		UICamera.Notify(item, "OnDrag", new Vector2(500, 0));
		Host.Step();
	}

	static void Release(GameObject item)
	{
		// hoveredObject is cleared first, so the release is not attributed to the last object NGUI
		// saw under the pointer.
		UICamera.hoveredObject = null;
		UICamera.Notify(item, "OnDragEnd", null);
		UICamera.Notify(item, "OnPress", false);
		Host.Step();
	}

	/// <summary>
	/// This returns null if the Animator has played nothing yet.
	/// </summary>
	string State(int baby) { return babies[baby].Played.LastOrDefault(); }

	[Fact]
	public void J18_BottleAtTheMouthFeedsAndPullingAwayEndsWithASmile()
	{
		Kitchen();
		// The shelf position is saved so the test can check that the bottle returns there rather
		// than staying at the mouth.
		Vector3 shelf = bottle.transform.localPosition;
		Grab(bottle);
		Assert.True(mouth.collider.enabled);
		// After 0.3 s the grab's side effects have settled: the blender is idle and the menu's
		// offset is 2.
		Host.Run(0.3f);
		Assert.Equal("idle", blender.GetComponent<Animator>().Played.Last());
		Assert.Equal(2f, menu.GetComponent<UIAnchor>().relativeOffset.y);

		// Over the mouth, baby 0 is expected to drink and the bottle sprite to hide.
		Onto(bottle, mouth);
		Assert.Equal("bebe_biberon", State(0));
		Assert.False(bottle.GetComponent<UI2DSprite>().enabled);

		// Pulling away alone ends the drink with a smile. The bottle is expected back on the
		// shelf, visible, under herramientas, with the mouth collider off.
		Away(bottle);
		Assert.Equal("bebe_sonrie", State(0));
		Assert.True(bottle.GetComponent<UI2DSprite>().enabled);
		Assert.Same(herramientas.transform, bottle.transform.parent);
		Assert.Equal(shelf, bottle.transform.localPosition);
		Assert.False(mouth.collider.enabled);
		Release(bottle);
		Assert.Equal(shelf, bottle.transform.localPosition);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J19_BlenderFillsThePlateTheSpoonFeedsTheBaby()
	{
		Kitchen();
		// The tool is held for 0.6 s before it is dropped on its cloth. The blender then enters,
		// and 0.3 s later the menu sits at -1.13.
		Grab(batidora);
		Host.Run(0.6f);
		Onto(batidora, mantelBatidora);
		Release(batidora);
		Assert.Equal("batidora_enter", blender.GetComponent<Animator>().Played.Last());
		Host.Run(0.3f);
		Assert.Equal(-1.13f, menu.GetComponent<UIAnchor>().relativeOffset.y);

		// Dropping food on the cup plays one sound and adds a copy with the food's sprite under
		// the cup, while the food itself goes back to the menu.
		Grab(food);
		Onto(food, cup);
		Release(food);
		Assert.Single(food.GetComponent<AudioSource>().Played);
		Assert.Equal("fresa", cup.transform.GetChild(0).GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Same(cup.transform, GameObject.Find("alimento_vaso_batidora(Clone)").transform.parent);
		Assert.Same(menu.transform, food.transform.parent);

		// The blender's events are sent by hand in this order: press, lid closes and ON shows, cup
		// emptied, plate filled, then release to reset.
		blender.SendMessage("OnPressButton");
		Assert.Equal("batidora_cierra_tapadera", blender.GetComponent<Animator>().Played.Last());
		Assert.True(blender.transform.Find("BtnON").GetComponent<UI2DSprite>().enabled);
		blender.SendMessage("eliminarComidaBatidora");
		blender.SendMessage("animacionLlenarPlato");
		blender.SendMessage("OnReleaseButton");
		Assert.Equal("batidora_reset", blender.GetComponent<Animator>().Played.Last());
		// After 2.1 s the cup has no children and the plate has grown to 1.4.
		Host.Run(2.1f);
		Assert.Equal(0, cup.transform.childCount);
		Assert.Equal(1.4f, platoBatidora.transform.localScale.x);

		// One dip takes 0.2 off the plate (1.4 to 1.2), fills the spoon, shows its food and plays
		// one sound.
		Grab(spoon);
		Onto(spoon, platoBatidora);
		Assert.Equal(CucharaDraggable.typeStatus.full, spoon.GetComponent<CucharaDraggable>().status);
		Assert.Equal(1f, spoon.transform.Find("comida").GetComponent<UI2DSprite>().alpha);
		Assert.Single(spoon.GetComponent<AudioSource>().Played);
		Assert.Equal(1.2f, platoBatidora.transform.localScale.x);
		// A full spoon held away makes both babies open their mouths.
		Away(spoon);
		Assert.Equal("bebe_bocabierta_comida", State(0));
		Assert.Equal("bebe_bocabierta_comida", State(1));
		// Only baby 0 has a mouth, so only it chews. Baby 1 goes back to idle once the spoon is
		// released.
		Onto(spoon, mouth);
		Assert.Equal("bebe_mastica", State(0));
		Assert.Equal(0f, spoon.transform.Find("comida").GetComponent<UI2DSprite>().alpha);
		Release(spoon);
		Assert.Equal("bebe_mastica", State(0));
		Assert.Equal("bebe_idle", State(1));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J20_NapkinFadesTheFoodStains()
	{
		Kitchen();
		// Grabbing the napkin shows its child sprite and starts the roll animation.
		Grab(napkin);
		Assert.True(napkin.transform.Find("child").GetComponent<UI2DSprite>().enabled);
		Assert.True(napkin.transform.Find("rollo").GetComponent<Animation>().isPlaying);
		// One wipe takes 0.25 off the stain's alpha (1 to 0.75) and plays the cleaning sound once.
		Onto(napkin, stain);
		Assert.Equal(0.75f, stain.GetComponent<UI2DSprite>().alpha);
		Assert.Equal(new[] { "limpiar" }, napkin.GetComponent<AudioSource>().Played);
		Release(napkin);
		Assert.False(stain.collider.enabled);
		Assert.False(napkin.transform.Find("child").GetComponent<UI2DSprite>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AFinishedDrinkWetsTheBabyButAWetOrUndressedBabySmiles()
	{
		Kitchen();
		ManagerBebe bebe = babies[0].GetComponent<ManagerBebe>();
		Vector3 shelf = bottle.transform.localPosition;
		// Round one has a dry, dressed baby, which gets wet. Round two is already wet and round
		// three has the diaper removed, so both end with a smile.
		foreach (string next in new[] { "meado", "bebe_sonrie", "bebe_sonrie" })
		{
			Grab(bottle);
			Onto(bottle, mouth);
			// The end of the drink is sent straight to the baby while the bottle is still at the
			// mouth.
			bebe.gameObject.SendMessage("biberonAnimationFinished");
			Assert.Equal(next, State(0));
			Assert.True(bottle.GetComponent<UI2DSprite>().enabled);
			Assert.Equal(shelf, bottle.transform.localPosition);
			Release(bottle);
			Assert.Equal(next, State(0));
			// This state is set for the next round. After the last round it is not read.
			if (next == "meado") bebe.setMeadoTrue();
			else { bebe.setMeadoFalse(); bebe.mPanal.actualStatus = ManagerPanal.statusPanalBebe.Removed; }
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheTableSwitchesBetweenPureeBlenderAndNothing()
	{
		Kitchen();
		// Dropping the puree tool activates its plate at 1.4 and leaves the blender tool visible
		// on the shelf.
		Grab(papilla);
		Host.Run(0.6f);
		Onto(papilla, mantelPapilla);
		Release(papilla);
		Assert.True(platoPapilla.activeSelf);
		Assert.Equal(1.4f, platoPapilla.transform.localScale.x);
		Assert.True(batidora.GetComponent<UI2DSprite>().enabled);

		// Grabbing the blender hides the puree plate at once. By 0.6 s the puree cloth is off at
		// -3000 and the blender cloth is at 0.
		Grab(batidora);
		Assert.False(platoPapilla.activeSelf);
		Host.Run(0.6f);
		Assert.Equal(-3000f, mantelPapilla.transform.localPosition.x);
		Assert.Equal(0f, mantelBatidora.transform.localPosition.x);
		Release(batidora);

		// Grabbing and releasing the bottle clears the table: the blender cloth leaves, the puree
		// cloth's fabric is active again and the blender plate is back at zero scale.
		Grab(bottle);
		Release(bottle);
		Host.Run(0.3f);
		Assert.Equal(-3000f, mantelBatidora.transform.localPosition.x);
		Assert.True(mantelPapilla.transform.Find("mantel_papilla_tela").gameObject.activeSelf);
		Assert.Equal(Vector3.zero, platoBatidora.transform.localScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheBlenderRunsOnlyWithFoodOrFromItsResetAndFoodOffTheCupIsNotAdded()
	{
		Kitchen();
		Animator animator = blender.GetComponent<Animator>();
		UI2DSprite on = blender.transform.Find("BtnON").GetComponent<UI2DSprite>();
		// Food that is pulled off the cup before release is not added to it.
		Grab(food);
		Onto(food, cup);
		Away(food);
		Release(food);
		Assert.Equal(0, cup.transform.childCount);

		// With an empty cup and no prior reset, pressing and releasing the button play nothing and
		// keep ON hidden.
		blender.SendMessage("OnPressButton");
		Assert.False(on.enabled);
		Assert.Empty(animator.Played);
		blender.SendMessage("OnReleaseButton");
		Assert.Empty(animator.Played);

		// Once the animator has played its reset state, pressing runs the blender even with an
		// empty cup.
		animator.Play("batidora_reset");
		blender.SendMessage("OnPressButton");
		Assert.Equal("batidora_ON", animator.Played.Last());
		Assert.True(on.enabled);
		blender.SendMessage("showBatidoraHerramienta");
		Assert.False(on.enabled);
		Assert.Equal("batidora_reset", animator.Played.Last());
		Assert.True(batidora.GetComponent<UI2DSprite>().enabled);
	}

	[Fact]
	public void EachSpoonfulTakesANotchAndOnlyAnOpenMouthEats()
	{
		Kitchen();
		CucharaDraggable cuchara = spoon.GetComponent<CucharaDraggable>();
		// The plate is filled without the blender steps, then baby 0 is set to chewing so the
		// first feed of each round is refused.
		blender.SendMessage("animacionLlenarPlato");
		Host.Run(2.1f);
		babies[0].Play("bebe_mastica");
		Grab(spoon);
		// Each round takes 0.2 from 1.4 down to 0.6. The fifth round drops the plate to 0 rather
		// than 0.4.
		foreach (float scale in new[] { 1.2f, 1f, 0.8f, 0.6f, 0f })
		{
			Onto(spoon, platoBatidora);
			Assert.Equal(scale, platoBatidora.transform.localScale.x);
			Away(spoon);
			// A spoon that is already full takes nothing more from the plate.
			Onto(spoon, platoBatidora);
			Assert.Equal(scale, platoBatidora.transform.localScale.x);
			// A chewing baby neither opens its mouth nor eats.
			Onto(spoon, mouth);
			Assert.Equal(CucharaDraggable.typeStatus.full, cuchara.status);
			Assert.Equal("bebe_mastica", State(0));
			Assert.Equal("bebe_bocabierta_comida", State(1));
			// Back at idle, baby 0 eats, which empties the spoon.
			babies[0].Play("bebe_idle");
			Away(spoon);
			Onto(spoon, mouth);
			Assert.Equal(CucharaDraggable.typeStatus.empty, cuchara.status);
			Assert.Equal("bebe_mastica", State(0));
			Away(spoon);
		}
		// An empty plate turns its collider off, so dipping again leaves the spoon empty.
		Assert.False(platoBatidora.collider.enabled);
		Onto(spoon, platoBatidora);
		Assert.Equal(CucharaDraggable.typeStatus.empty, cuchara.status);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StainsFadeByQuartersToNothing()
	{
		Kitchen();
		Grab(napkin);
		// Each wipe takes 0.25. The fifth leaves the stain at 0 but still plays a sound, which
		// gives five sounds in all.
		foreach (float alpha in new[] { 0.75f, 0.5f, 0.25f, 0f, 0f })
		{
			Onto(napkin, stain);
			Assert.Equal(alpha, stain.GetComponent<UI2DSprite>().alpha);
			Away(napkin);
		}
		Assert.Equal(5, napkin.GetComponent<AudioSource>().Played.Count);
	}
}
