/*
 * Drives the maternity dress-up, hospital, naming and final-photo levels through hand-built scene
 * trees. Each test builds the objects the game looks up by name and tag, loads the level with
 * Load, then sends the UI messages and drag events a player would cause and checks sprites, active
 * flags, positions and the loaded level. The builders DressUpRoot and Scene4 set the shared
 * fields. Scene7 sets the label fields. Panel, Button and the tests read those fields, so a
 * builder must have run before any of them. In the one-baby test, labels the game destroys compare
 * equal to null, as destroyed Unity objects do.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J16 maternity dress-up (scene 4), J17 hospital and baby names, J25 baby dress-up (scene 6),
/// J26 final photo with names (scene 7).</summary>
public class DressUpTests : GameTest
{
	/// <summary>
	/// Set while DressUpRoot and Scene4 build a scene, so they only point at live objects after
	/// Load has run one of those builders.
	/// </summary>
	GameObject root, lateral, mamaTab, bebeTab, madre, carpeta;
	/// <summary>
	/// The mother's menu has four buttons and the baby's has five; only the baby's fifth button is
	/// the "05_vestido" one.
	/// </summary>
	MenuOneSelected mama, bebe;

	/// <summary>
	/// With a null sprite path the slot keeps no sprite, which SpriteOf then reports as null; extra
	/// component types are added in the order given.
	/// </summary>
	static GameObject Sprite(string name, GameObject parent, string sprite = null, params System.Type[] more)
	{
		GameObject go = Make(name, parent, typeof(UI2DSprite));
		foreach (System.Type t in more) go.AddComponent(t);
		if (sprite != null) go.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(sprite);
		return go;
	}

	/// <summary>
	/// Follows a slash path below the object and returns the sprite's name, or null for an empty
	/// slot; a wrong path throws, because FindChild returns null before GetComponent runs.
	/// </summary>
	static string SpriteOf(GameObject go, string path)
	{
		Sprite s = go.transform.FindChild(path).GetComponent<UI2DSprite>().sprite2D;
		return s == null ? null : s.name;
	}

	/// <summary>A menu of buttons "0i_..." under "botones", each with its pressed sprite and a touch
	/// button tagged like the menu; the fifth is "05_vestido/vestido_off".</summary>
	MenuOneSelected Menu(string name, int count, string tag)
	{
		MenuOneSelected menu = Make(name, root, typeof(MenuOneSelected)).GetComponent<MenuOneSelected>();
		GameObject botones = Make("botones", menu.gameObject);
		menu.buttons = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// Names are one-based: i = 0 gives "01_x", and i = 4 gives "05_vestido".
			menu.buttons[i] = Make("0" + (i + 1) + (i == 4 ? "_vestido" : "_x"), botones, typeof(UI2DSprite), typeof(ActivatePressed));
			// The touch child carries the menu's tag, the same tag as its tab, and it is each
			// button's only child, which is what Button relies on.
			Make(i == 4 ? "vestido_off" : "off", menu.buttons[i], typeof(BoxCollider)).tag = tag;
		}
		return menu;
	}

	static GameObject Button(MenuOneSelected menu, int i) { return menu.buttons[i].transform.GetChild(0).gameObject; }

	/// <summary>
	/// A button counts as pressed when its own sprite is enabled, so these checks read the menu's
	/// current selection.
	/// </summary>
	static bool Pressed(MenuOneSelected menu, int i) { return menu.buttons[i].GetComponent<UI2DSprite>().enabled; }

	/// <summary>
	/// Transform.FindChild also finds inactive children, so this works for panels that are switched
	/// off.
	/// </summary>
	GameObject Panel(string name) { return lateral.transform.FindChild("Panel_Clipping/" + name).gameObject; }

	/// <summary>The dress-up UI Root with its side panel ("1_bebe", "4_mama" open, "5_bebe") and menus.</summary>
	T DressUpRoot<T>() where T : UIRootScene5
	{
		root = Make("UI Root", null, typeof(UIRoot), typeof(AudioSource), typeof(AnalyticsTimerItem));
		// The analytics timer gets an empty list of time limits rather than none at all.
		root.GetComponent<AnalyticsTimerItem>().timeLimits = new int[0];
		lateral = Make("menu_lateral", root);
		Sprite("bkg1", lateral);
		Sprite("bkg2", lateral);
		GameObject clipping = Make("Panel_Clipping", lateral, typeof(UIScrollView));
		foreach (string panel in new[] { "1_bebe", "4_mama", "5_bebe" })
			Make(panel, clipping, typeof(UIMyGrid)).SetActive(panel == "4_mama");
		mama = Menu("menu_mama", 4, "btnMenuMama");
		bebe = Menu("menu_bebe", 5, "btnMenuBebe");
		// Each tab shares its menu's tag, which is how a tab sent to touchChangeMenu is matched to
		// its menu.
		mamaTab = Make("tab_mama", root);
		mamaTab.tag = "btnMenuMama";
		bebeTab = Make("tab_bebe", root);
		bebeTab.tag = "btnMenuBebe";
		// Added after the menus, so that their Awake has run when the root's selects a button.
		T ui = root.AddComponent<T>();
		ui.menuMama = mama;
		ui.menuBebe = bebe;
		ui.menuLateral = lateral;
		// The mother's fourth button (index 3) is the selected submenu from the start, and the
		// first test expects it to be pressed right after the load.
		ui.submenuSelected = Button(mama, 3);
		return ui;
	}

	/// <summary>Scene 4: the mother (tagged "Madre") in "DressUp" with her slots under "ropa_madre" and
	/// her "Collider", the hidden "Hospital", and the hidden names folder "capeta_Nombres".</summary>
	void Scene4()
	{
		UIRootScene3c ui = DressUpRoot<UIRootScene3c>();
		// The mother sits under "DressUp" so the hospital step can be seen moving her under
		// "Hospital".
		madre = Make("madre", Make("DressUp", root), typeof(Animator));
		madre.tag = "Madre";
		GameObject ropa = Make("ropa_madre", madre);
		// Each garment slot has a CustomPositionByName, so a dress can move and scale its slot by
		// sprite name.
		foreach (string slot in new[] { "vestido_01", "vestido_02", "vestido_03", "pantalon", "top_01", "top_02" })
			Sprite(slot, ropa, null, typeof(CustomPositionByName));
		// This 400 by 800 box is the target that Drop aims garments at.
		Make("Collider", madre, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(400, 800, 1);
		// Stays hidden until the first goNextScene, which the second test expects to show it and
		// hide "DressUp".
		Make("Hospital", root).SetActive(false);
		ui.madreAnimator = madre.GetComponent<Animator>();
		ui.crossPromotionButton = Make("crossPromotion", root);

		carpeta = Make("capeta_Nombres", root, typeof(AudioSource), typeof(PopUpCarpetaNombres));
		PopUpCarpetaNombres pop = carpeta.GetComponent<PopUpCarpetaNombres>();
		pop.carpeta = Make("carpeta", carpeta);
		pop.field1 = Field("Field1", pop.carpeta);
		pop.field2 = Field("Field2", pop.carpeta);
		pop.textCongra = Make("congra", pop.carpeta, typeof(UILabel)).GetComponent<UILabel>();
		pop.TextYouHave = Make("youHave", pop.carpeta, typeof(UILabel)).GetComponent<UILabel>();
		// Deactivated only after its fields are wired, so the pop-up starts hidden but complete.
		carpeta.SetActive(false);
		ui.carpetaNombres = carpeta;
	}

	static GameObject Field(string name, GameObject parent)
	{
		// The second test expects typed text to show in the child label stored as emailField.
		GameObject field = Make(name, parent, typeof(NameLabel));
		field.GetComponent<NameLabel>().emailField = Make("label", field, typeof(UILabel)).GetComponent<UILabel>();
		return field;
	}

	/// <summary>Loads a level whose scene the builder makes, and runs its first frame.</summary>
	static void Load(int level, System.Action build)
	{
		// The builder ignores every other level, so the levels that touchConfirm loads later get
		// nothing from it.
		Host.SceneBuilder = l => { if (l == level) build(); };
		Application.LoadLevel(level);
		Host.Step();
		Host.Step();
	}

	/// <summary>A drag as NGUI delivers it onto a body, with a frame for the physics to see the touch.</summary>
	static void Drop(GameObject item, GameObject body)
	{
		// The drag delta is the item-to-body offset, so one OnDrag carries the item onto the
		// body's centre; z is dropped.
		Vector3 move = body.transform.position - item.transform.position;
		UICamera.Notify(item, "OnPress", true);
		UICamera.Notify(item, "OnDragStart", null);
		UICamera.Notify(item, "OnDrag", new Vector2(move.x, move.y));
		// Without this frame the release would come before the overlap with the body's collider is
		// seen.
		Host.Step();
		UICamera.Notify(item, "OnDragEnd", null);
		UICamera.Notify(item, "OnPress", false);
	}

	GameObject MomGarment(string name, string sprite)
	{
		GameObject g = null;
		// Built through Host.Build in the open "4_mama" panel with a collider, rigidbody and the
		// mother's garment manager.
		Host.Build(() => g = Sprite(name, Panel("4_mama"), "Sprites/ropa_madre/" + sprite, typeof(BoxCollider), typeof(Rigidbody), typeof(ManagerRopaMadre)));
		// The first test expects the garment back at this (600, 0, 0) two seconds after it is
		// dropped.
		g.transform.localPosition = new Vector3(600, 0, 0);
		Host.Step();
		return g;
	}

	[Fact]
	public void MaternityMenusSwitchAndADroppedDressDressesTheMother()
	{
		Load(4, Scene4);
		Assert.True(Pressed(mama, 3));
		UIMyGrid grid = Panel("5_bebe").GetComponent<UIMyGrid>();
		grid.sorted = true;
		// Three items each 100 high; after the baby tab is chosen the test expects them at y 0,
		// -300 and -600.
		for (int i = 0; i < 3; i++) Make("item" + i, grid.gameObject, typeof(UI2DSprite)).GetComponent<UI2DSprite>().height = 100;

		root.SendMessage("touchChangeMenu", bebeTab);
		Host.Run(1.5f);
		// The panel's items stand in one column, each below the one before.
		Assert.Equal(new[] { 0f, -300f, -600f }, grid.transform.Cast<Transform>().Select(t => t.localPosition.y));
		Assert.True(bebe.gameObject.activeSelf);
		Assert.False(mama.gameObject.activeSelf);
		Assert.True(Pressed(bebe, 4));
		Assert.False(Pressed(mama, 3));
		Assert.True(Panel("5_bebe").activeSelf);
		Assert.False(Panel("4_mama").activeSelf);
		// The side panel's background also changes to the baby sprite.
		Assert.Equal("menu_lateral_bebe", lateral.transform.FindChild("bkg1").GetComponent<UI2DSprite>().sprite2D.name);

		root.SendMessage("touchChangeMenu", mamaTab);
		Host.Run(1.5f);
		Assert.True(mama.gameObject.activeSelf);
		Assert.True(Pressed(mama, 3));
		Assert.True(Panel("4_mama").activeSelf);
		Assert.False(Panel("5_bebe").activeSelf);

		GameObject ropa = madre.transform.FindChild("ropa_madre").gameObject;
		// Trousers are put on first so the test can see the dress drop clear them.
		ropa.transform.FindChild("pantalon").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/ropa_madre/pantalon_02");
		CustomPositionByName custom = ropa.transform.FindChild("vestido_01").GetComponent<CustomPositionByName>();
		// This placement is keyed by the sprite name vestido_07_01, so dropping that dress is
		// expected to move the vestido_01 slot to (5, 40, 0) at scale (2, 2, 1).
		custom.customPositions.Add(new CustomPosition("vestido_07_01", new Vector3(5, 40, 0), new Vector3(2, 2, 1)));
		GameObject dress = MomGarment("vestido_07", "vestido_07_01");
		dress.GetComponent<ManagerRopaMadre>().tieneMascara = true;

		Drop(dress, madre.transform.FindChild("Collider").gameObject);
		// A dress sprite ending in _01 is expected in vestido_01, with its _02 partner in
		// vestido_02.
		Assert.Equal("vestido_07_01", SpriteOf(ropa, "vestido_01"));
		Assert.Equal("vestido_07_02", SpriteOf(ropa, "vestido_02"));
		Assert.Null(SpriteOf(ropa, "pantalon"));
		Assert.Equal(new Vector3(5, 40, 0), custom.transform.localPosition);
		Assert.Equal(new Vector3(2, 2, 1), custom.transform.localScale);
		Host.Run(2f);
		Assert.Equal(new Vector3(600, 0, 0), dress.transform.localPosition);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Types a name into a field: its button opens the keyboard, the player types and closes it.</summary>
	static void Type(GameObject field, string name)
	{
		// The keyboard is filled and marked done before one frame, so the field finds a finished
		// entry on that frame.
		field.SendMessage("showKeyboard");
		TouchScreenKeyboard.current.text = name;
		TouchScreenKeyboard.current.done = true;
		Host.Step();
	}

	[Fact]
	public void HospitalThenTheNamesTypedAreKeptAndTheNextSceneLoads()
	{
		Load(4, Scene4);
		// The first goNextScene switches to the hospital and its music, with the names folder
		// still hidden.
		root.SendMessage("goNextScene");
		Assert.True(root.transform.FindChild("Hospital").gameObject.activeSelf);
		Assert.False(root.transform.FindChild("DressUp").gameObject.activeSelf);
		Assert.Equal("Hospital", madre.transform.parent.name);
		Assert.Equal("04_mnb2_hospital", root.GetComponent<AudioSource>().clip.name);
		Assert.True(root.GetComponent<AudioSource>().isPlaying);
		Assert.False(carpeta.activeSelf);

		// The second goNextScene brings up the names pop-up; after one second its folder is
		// expected at y -130.
		root.SendMessage("goNextScene");
		Host.Run(1f);
		PopUpCarpetaNombres pop = carpeta.GetComponent<PopUpCarpetaNombres>();
		Assert.Equal("Congratulations!", pop.textCongra.text);
		Assert.Equal("You have twins", pop.TextYouHave.text);
		Assert.Equal(-130f, pop.carpeta.transform.localPosition.y);
		Type(pop.field1, "Ana");
		Type(pop.field2, "Leo");
		Assert.Equal("Ana", pop.field1.GetComponent<NameLabel>().emailField.text);
		// Typing alone stays on level 4; only touchConfirm loads level 5.
		Assert.Equal(4, Application.loadedLevel);

		carpeta.SendMessage("touchConfirm");
		Host.Step();
		Assert.Equal(5, Application.loadedLevel);
		// Level 7 is built straight away, so the names typed on level 4 must outlast the level
		// loads to appear on the photo.
		Load(7, Scene7);
		Assert.Equal("Ana", text1.text);
		Assert.Equal("Leo", text2.text);
		Assert.Empty(Host.Exceptions);
	}

	UILabel text1, text2, textAnd;

	/// <summary>Resources "Rubia_Scene5": the mother (tagged "Madre") holding two babies (tagged
	/// "bebe"), each with its "ColliderBebe"/"ColliderBebe2" and slots under "ropa_bebe".</summary>
	static GameObject MomWithBabies()
	{
		// Scene7 and the baby test register this as the prefab "Rubia_Scene5", so the game
		// instantiates this tree by name.
		GameObject mom = Make("Rubia_Scene5", null, typeof(UIAnchor));
		mom.tag = "Madre";
		GameObject m = Make("madre", mom);
		// With twins the left arm stays hidden and the hand shows; the one-baby test expects the
		// reverse.
		Make("brazo_izq", m).SetActive(false);
		Make("mano_izq", m);
		GameObject ropa = Make("ropa_madre", m);
		Make("vestido_02", ropa).SetActive(false);
		Make("top_02", ropa).SetActive(false);
		for (int i = 1; i <= 2; i++)
		{
			GameObject baby = Make("bebe" + i, mom, typeof(Animator));
			baby.tag = "bebe";
			// The babies stand 500 apart in x, so a 300-wide collider on one never reaches the
			// other.
			baby.transform.localPosition = new Vector3(500 * i, 0, 0);
			Make(i == 1 ? "ColliderBebe" : "ColliderBebe2", baby, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(300, 300, 1);
			GameObject slots = Make("ropa_bebe", baby);
			foreach (string slot in new[] { "camiseta", "camiseta_02", "camiseta_03", "vestido", "vestido_02", "body", "body_02", "body_03", "rebeca" })
				Sprite(slot, slots);
		}
		return mom;
	}

	/// <summary>Scene 7: the photo panel (tagged "panel_foto"), "PanelPaFoto/textos/bebe2", the names.</summary>
	void Scene7()
	{
		// Registered before the root is made, so the photo scene can instantiate the mother with
		// both babies.
		Host.Prefabs["Rubia_Scene5"] = MomWithBabies;
		root = Make("UI Root", null, typeof(UIRoot), typeof(UIRootScene6));
		GameObject photo = Make("PanelPaFoto", root);
		photo.tag = "panel_foto";
		GameObject texts = Make("textos", photo);
		text1 = Make("nombre1", Make("bebe1", texts), typeof(UILabel)).GetComponent<UILabel>();
		text2 = Make("nombre2", Make("bebe2", texts), typeof(UILabel)).GetComponent<UILabel>();
		textAnd = Make("and", texts, typeof(UILabel)).GetComponent<UILabel>();
		UIRootScene6 ui = root.GetComponent<UIRootScene6>();
		ui.text1 = text1.gameObject;
		ui.text2 = text2.gameObject;
		ui.textAnd = textAnd.gameObject;
		// Given as a template: the test expects a "(Clone)" of it parented to the root.
		ui.Botones_Android = Make("Botones_Android", root);
		ui.uiRoot = root;
	}

	[Fact]
	public void FinalPhotoPlacesTheMotherWithBothBabiesAndShowsTheNames()
	{
		// No names are typed here, so the labels are expected to keep "Babe 1" and "Babe 2".
		Load(7, Scene7);
		GameObject mom = GameObject.FindWithTag("Madre");
		Assert.Equal("Madre", mom.name);
		Assert.Equal("PanelPaFoto", mom.transform.parent.name);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), mom.transform.localScale);
		Assert.Equal(new Vector2(-0.2f, 0), mom.GetComponent<UIAnchor>().relativeOffset);
		Assert.NotNull(mom.transform.FindChild("bebe2"));
		Assert.Equal("Babe 1", text1.text);
		Assert.Equal("Babe 2", text2.text);
		Assert.True(textAnd != null);
		Assert.Same(root.transform, GameObject.Find("Botones_Android(Clone)").transform.parent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OneBabyHasOneNameFieldAndTheFinalPhotoHidesTheSecondNameAndBaby()
	{
		// Set before loading, so every level from 4 to 7 takes the one-baby branch; GameTest
		// restores it before the next test.
		SetStatic(typeof(UIManager), "isTwin", false);
		Load(4, Scene4);
		root.SendMessage("goNextScene");
		root.SendMessage("goNextScene");
		Host.Run(1f);
		PopUpCarpetaNombres pop = carpeta.GetComponent<PopUpCarpetaNombres>();
		Assert.Equal("You have a baby", pop.TextYouHave.text);
		// FindChild also sees inactive children, so null here means Field2 is gone from the tree,
		// not just hidden.
		Assert.Null(carpeta.transform.FindChild("carpeta/Field2"));
		Type(pop.field1, "Ana");
		carpeta.SendMessage("touchConfirm");
		Host.Step();
		Assert.Equal(5, Application.loadedLevel);

		Load(7, Scene7);
		Assert.Equal("Ana", text1.text);
		// Destroyed labels compare equal to null, so these checks expect the second name and the
		// "and" label to be removed.
		Assert.True(text2 == null);
		Assert.True(textAnd == null);
		Assert.Null(GameObject.Find("PanelPaFoto").transform.FindChild("textos/bebe2"));
		GameObject mom = GameObject.FindWithTag("Madre");
		Assert.Null(mom.transform.FindChild("bebe2"));
		Assert.True(mom.transform.FindChild("madre/brazo_izq").gameObject.activeSelf);
		Assert.False(mom.transform.FindChild("madre/mano_izq").gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	GameObject BabyGarment(string name, string sprite, float height)
	{
		// Unlike MomGarment there is no Host.Build, because this helper runs inside the Load
		// builder.
		GameObject g = Sprite(name, Panel("1_bebe"), "Sprites/ropa_bebe/" + sprite, typeof(BoxCollider), typeof(Rigidbody), typeof(ManagerRopaBebe));
		g.GetComponent<BoxCollider>().size = new Vector3(100, height, 1);
		return g;
	}

	[Fact]
	public void BabyDressUpShowsOwnedKnittedItemsAndADroppedOneDressesTheBabyInItsColour()
	{
		// Recorded before the level loads, so of the two knitted shirts only the one named with
		// "azul" is expected to show.
		Singleton.GetInstance().insertWear("camiseta", "azul");
		GameObject knitted = null, notKnitted = null;
		Load(6, () =>
		{
			Host.Prefabs["Rubia_Scene5"] = MomWithBabies;
			DressUpRoot<UIRootScene5>();
			BabyGarment("camiseta_05", "camiseta_05", 100);
			knitted = BabyGarment("zOcio_camiseta_azul", "zOcio_camiseta", 80);
			notKnitted = BabyGarment("zOcio_camiseta_rojo", "zOcio_camiseta", 80);
		});
		// The baby menu starts hidden until its tab is chosen.
		Assert.False(bebe.gameObject.activeSelf);
		root.SendMessage("touchChangeMenu", bebeTab);
		Host.Run(1.5f);
		// The first baby button is expected to open "1_bebe" and close "5_bebe".
		root.SendMessage("touchBtnMenu", Button(bebe, 0));
		Host.Run(1.5f);
		Assert.True(Panel("1_bebe").activeSelf);
		Assert.False(Panel("5_bebe").activeSelf);
		Assert.True(knitted.activeSelf);
		Assert.False(notKnitted.activeSelf);
		Assert.Equal(-90f, knitted.transform.localPosition.y);

		GameObject baby2 = GameObject.FindWithTag("Madre").transform.FindChild("bebe2").gameObject;
		// A dress is put on baby 2 first so the shirt drop can be seen clearing it.
		baby2.transform.FindChild("ropa_bebe/vestido").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/ropa_bebe/vestido_03");
		Drop(knitted, baby2.transform.FindChild("ColliderBebe2").gameObject);
		UI2DSprite shirt = baby2.transform.FindChild("ropa_bebe/camiseta").GetComponent<UI2DSprite>();
		Assert.Equal("zOcio_camiseta", shirt.sprite2D.name);
		Assert.Equal(new Color(134 / 255f, 230 / 255f, 1f), shirt.color);
		Assert.Null(SpriteOf(baby2, "ropa_bebe/vestido"));
		// Only the baby whose collider was hit is dressed; baby 1's shirt slot stays empty.
		Assert.Null(SpriteOf(GameObject.FindWithTag("Madre"), "bebe1/ropa_bebe/camiseta"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TrousersOrATopOverADressPutOnTheOtherHalfAndALockedGarmentOpensTheStore()
	{
		Load(4, Scene4);
		GameObject ropa = madre.transform.FindChild("ropa_madre").gameObject;
		GameObject body = madre.transform.FindChild("Collider").gameObject;
		// Trousers over a dress are expected to clear the dress and fill top_01 with a default
		// top.
		Drop(MomGarment("vestido_07", "vestido_07_01"), body);
		Drop(MomGarment("pantalon_03", "pantalon_03"), body);
		Assert.Equal("pantalon_03", SpriteOf(ropa, "pantalon"));
		Assert.Null(SpriteOf(ropa, "vestido_01"));
		Assert.Equal("03c_top_00", SpriteOf(ropa, "top_01"));

		// A second dress is expected to clear both the trousers and the top.
		Drop(MomGarment("vestido_08", "vestido_08_01"), body);
		Assert.Null(SpriteOf(ropa, "pantalon"));
		Assert.Null(SpriteOf(ropa, "top_01"));
		// A top over the dress is expected to bring a default skirt into the trousers slot.
		Drop(MomGarment("top_04", "top_04_01"), body);
		Assert.Equal("top_04_01", SpriteOf(ropa, "top_01"));
		Assert.Equal("03c_falda_00", SpriteOf(ropa, "pantalon"));
		Assert.Null(SpriteOf(ropa, "vestido_01"));

		ManagerPayment payments = SingletonGameObject<ManagerPayment>.Instance;
		payments.payments = new Dictionary<string, Dictionary<string, string>>
		{
			{ "4_mama_vestido_09", new Dictionary<string, string> { { "BundleID", "com.test.dress" } } }
		};
		// Parsed before the locked garment is built, so the entry exists when the drop is handled.
		payments.savePaymentsParsed();
		// As the launch sets it on Android: offline, the store answers with the info pop-up.
		payments.storeInternetCheckMode = InternetCheckMode.URL;
		GameObject locked = null;
		Host.Build(() =>
		{
			locked = Sprite("vestido_09", Panel("4_mama"), "Sprites/ropa_madre/vestido_09_01", typeof(BoxCollider), typeof(Rigidbody), typeof(ManagerRopaMadre));
			// The "lock" child with a PurchaseItem is what marks this garment as needing a
			// purchase.
			Make("lock", locked, typeof(BoxCollider), typeof(UIAnchor), typeof(PurchaseItem));
		});
		Host.Step();
		Drop(locked, body);
		Host.Run(0.2f);
		// The locked drop leaves the worn top and the empty dress slot as they were and adds
		// popUpInfo under the root.
		Assert.Equal("top_04_01", SpriteOf(ropa, "top_01"));
		Assert.Null(SpriteOf(ropa, "vestido_01"));
		Assert.NotNull(root.transform.FindChild("popUpInfo"));
		Assert.Empty(Host.Exceptions);
	}
}
