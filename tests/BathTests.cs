/*
 * Tests the bath page of scene 5 with the CareTest helpers: Load builds the page, Part and Tool
 * add objects, and Hold, MoveTo and Drop move tools onto parts. LoadBath registers prefab builders
 * under Host.Prefabs before loading, so scripts that load those paths get working objects. Each
 * test reads the overlays' alpha and the baby's Animator states after each step. The first test
 * starts on page 1, where dirt builds up over time, and then switches to page 3. The second loads
 * page 3 directly and checks the caps and limits of each step.
 */
using UnityEngine;
using Xunit;

/// <summary>J24: the bath, page 3 of scene 5.</summary>
public class BathTests : CareTest
{
	/// <summary>
	/// Set inside LoadBath's build callback and read by both tests after loading.
	/// </summary>
	GameObject dirt, water, soapy, hair, nose, cream, boat, duck;

	/// <summary>Scene 5 on a page with the baby's bath overlays and the bath tools.</summary>
	void LoadBath(int page)
	{
		// The soap has four bubble children but maxBurbujas is 2. The first test expects two
		// children to remain 2.5 seconds after the sponge leaves it.
		Host.Prefabs["Prefabs/jabon"] = () =>
		{
			GameObject j = new GameObject("jabon", typeof(BoxCollider), typeof(ManagerColliderJabon));
			j.tag = "jabon";
			j.GetComponent<ManagerColliderJabon>().maxBurbujas = 2;
			for (int i = 0; i < 4; i++) Make("burbuja", j, typeof(ManagerBurbujaJabon));
			return j;
		};
		Host.Prefabs["Prefabs/2_ducha_02"] = () => new GameObject("2_ducha_02", typeof(BoxCollider), typeof(ManagerDucha));
		Host.Prefabs["Prefabs/particula_talco"] = () => new GameObject("particula_talco", typeof(Animation), typeof(AudioSource));
		// Overlays hang on the baby, and boat and duck hang on the root. Animator-driven managers
		// get bebe so the tests can check the baby's states.
		Load(page, () =>
		{
			dirt = Overlay("suciedad", -300, 0, typeof(ManagerSuciedad));
			water = Overlay("agua", -300, 300, typeof(ManagerAgua));
			water.GetComponent<ManagerAgua>().animatorBebe = bebe;
			soapy = Part("zonaJabonosa", baby, -300, -300, "zonaJabonosa");
			hair = Overlay("pelo", 300, 300, typeof(ManagerPelo));
			hair.GetComponent<ManagerPelo>().animatorBebe = bebe;
			// Hair starts at level 0. In the tests a towel raises it to pelo_rubio_1 and then to
			// 2, and the comb lowers it by one.
			hair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/bebes/pelo_rubio_0");
			nose = Part("nariz", baby, 300, 600, "Untagged", typeof(ManagerEstornudo));
			nose.GetComponent<ManagerEstornudo>().animatorBebe = bebe;
			cream = Overlay("crema", 600, 0, typeof(ManagerCrema));
			boat = Make("barco", root, typeof(Animator), typeof(AudioSource), typeof(ManagerJugueteBano));
			duck = Make("pato", root, typeof(Animator), typeof(ManagerPato));
			Button(duck, null, "touchPato");
			Tool("2_ducha_padre", typeof(DuchaDraggable));
			// The fish sponge's collider is a trigger, unlike the other tools.
			Tool("2_esponja_pez", typeof(EsponjaDraggable), typeof(ManagerEsponja)).collider.isTrigger = true;
			Tool("1_toalla", typeof(MenuItemDraggable), typeof(AudioSource), typeof(ManagerToalla)).GetComponent<ManagerToalla>().clipsRandom = "Sounds/fx_otros/toalla";
			Tool("peine", typeof(MenuItemDraggable), typeof(ManagerPeine));
			Tool("3_talco", typeof(TalcoDraggable));
			Tool("3_esponja_estrella", typeof(MenuItemDraggable), typeof(ManagerBoteCrema));
		});
	}

	/// <summary>A see-through overlay on the baby with its collider off, as tools turn them on.</summary>
	GameObject Overlay(string tag, float x, float y, System.Type manager)
	{
		// Overlays start invisible. The hair overlay keeps its collider on, so towel and comb can
		// reach it before anything else turns it on.
		GameObject go = Part(tag, baby, x, y, tag, typeof(UI2DSprite), manager);
		go.GetComponent<UI2DSprite>().alpha = 0;
		if (tag != "pelo") go.collider.enabled = false;
		return go;
	}

	/// <summary>
	/// Reads the overlay's sprite alpha, the value every bath step changes.
	/// </summary>
	static float Alpha(GameObject go) { return go.GetComponent<UI2DSprite>().alpha; }

	/// <summary>J24: dirt rises over time; shower, sponge, towel, comb, talc, cream and toys act on the baby.</summary>
	[Fact]
	public void BathToolsCleanSoapWetDryCombPowderAndCream()
	{
		LoadBath(1);
		// On page 1, 122 seconds are expected to raise dirt to 0.5.
		Host.Run(122f, 0.5f);
		Assert.Equal(0.5f, Alpha(dirt));
		// Switches the page to 3 through the static and the root message, so the bath tools below
		// act.
		UIManager.currentSceneCunitaBaby = 3;
		root.SendMessage("getCurrentPage", 3);
		Host.Step();

		GameObject sponge = Tool("2_esponja_pez");
		// Holding the sponge over the soapy zone creates the soap as that zone's first child,
		// which is taken here.
		Hold(sponge, soapy);
		GameObject soap = soapy.transform.GetChild(0).gameObject;
		Drop(sponge);
		Host.Run(2.5f);
		Assert.Equal(2, soap.transform.childCount);

		GameObject shower = Tool("2_ducha_padre");
		bebe.Play("bebe_enfadado");
		// The shower halves dirt from 0.5 to 0.25 and turns an angry baby into a smiling one.
		Hold(shower, dirt);
		Assert.Equal(0.25f, Alpha(dirt));
		Assert.True(Is(bebe, "bebe_sonrie"));
		// Passing over water fills it to 1, and passing over the soap destroys it. Unity's == then
		// reports the destroyed object as null.
		MoveTo(shower, water);
		MoveTo(shower, soap);
		Host.Step();
		Assert.Equal(1f, Alpha(water));
		Assert.True(soap == null);
		Drop(shower);
		Host.Step();
		// After the drop the shower is back to a visible sprite with no children.
		Assert.True(shower.GetComponentInChildren<UI2DSprite>().alpha == 1 && shower.transform.childCount == 0);
		// The sponge clears the remaining 0.25 of dirt to 0.
		Hold(sponge, dirt);
		Assert.Equal(0f, Alpha(dirt));
		Drop(sponge);

		GameObject towel = Tool("1_toalla");
		// The towel dries water one quarter step, from 1 to 0.75.
		Hold(towel, water);
		Assert.Equal(0.75f, Alpha(water));
		MoveTo(towel, hair);
		Assert.Equal("pelo_rubio_1", hair.GetComponent<UI2DSprite>().sprite2D.name);
		Drop(towel);
		GameObject comb = Tool("peine");
		// The comb on level-1 hair is expected to hide it (alpha 0). In the second test the comb
		// on level-2 hair only steps it back to 1.
		Hold(comb, hair);
		Drop(comb);
		Assert.Equal(0f, Alpha(hair));

		GameObject talc = Tool("3_talco");
		// The talc held 2.1 seconds on the nose starts a sneeze. After the sneeze ends, the talc's
		// collider stays off for under 2.5 seconds.
		Hold(talc, nose);
		Host.Run(2.1f);
		Assert.True(Is(bebe, "estornudo") && bebe.GetBool("estornudando"));
		Drop(talc);
		baby.SendMessage("setEstornudoFalse");
		Assert.False(talc.collider.enabled);
		Host.Run(2.5f);
		Assert.True(talc.collider.enabled);

		GameObject star = Tool("3_esponja_estrella");
		// Holding over the cream and passing on adds 0.25. After the drop the cream fades to about
		// 0.1 within 2.1 seconds, checked to three decimals.
		Hold(star, cream);
		MoveTo(star, hair);
		Assert.Equal(0.25f, Alpha(cream));
		Drop(star);
		Host.Run(2.1f);
		Assert.Equal(0.1f, Alpha(cream), 3);

		// Pressing and dragging the boat makes the baby smile and plays the boat's clip and sound.
		// Dropping it clears bebeSonrie.
		UICamera.Notify(boat, "OnPress", true);
		UICamera.Notify(boat, "OnDragStart", null);
		Assert.True(Is(bebe, "bebe_sonrie") && bebe.GetBool("bebeSonrie"));
		Assert.True(Is(boat.GetComponent<Animator>(), "barco_touch") && boat.GetComponent<AudioSource>().isPlaying);
		Drop(boat);
		Assert.False(bebe.GetBool("bebeSonrie"));
		UICamera.Notify(duck, "OnClick", null);
		Assert.True(Is(duck.GetComponent<Animator>(), "patoScale"));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>J24 rules: no dirt rises in the bath; a half-dried baby is not wetted again; water
	/// dries in four steps, hair messes up to level 2; talc taken away early brings no sneeze and
	/// makes the baby smile; cream builds up to full and fades away.</summary>
	[Fact]
	public void BathStepsAreBounded()
	{
		LoadBath(3);
		// Page 3 is loaded directly, so 62 seconds leave the dirt at 0.
		Host.Run(62f, 0.5f);
		Assert.Equal(0f, Alpha(dirt));
		GameObject shower = Tool("2_ducha_padre"), towel = Tool("1_toalla"), talc = Tool("3_talco"), star = Tool("3_esponja_estrella");
		// Sequence is wet to 1, towel to 0.75, then shower again. The expected 0.75 shows a
		// half-dried baby is not wetted back to 1.
		Hold(shower, water);
		Drop(shower);
		Hold(towel, water);
		Drop(towel);
		Hold(shower, water);
		Drop(shower);
		Assert.Equal(0.75f, Alpha(water));
		Hold(towel, soapy);
		// Three passes over hair and water bring water down in quarter steps, 0.75 to 0.5 to 0.25
		// to 0. The hair rises only to level 2 however many passes follow.
		for (int i = 0; i < 3; i++)
		{
			MoveTo(towel, hair);
			MoveTo(towel, water);
		}
		Drop(towel);
		Assert.Equal(0f, Alpha(water));
		Assert.Equal("pelo_rubio_2", hair.GetComponent<UI2DSprite>().sprite2D.name);
		GameObject comb = Tool("peine");
		Hold(comb, hair);
		Drop(comb);
		Assert.Equal("pelo_rubio_1", hair.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal(1f, Alpha(hair));

		// The talc leaves the nose after 1.5 seconds, under the 2.1 that caused a sneeze earlier.
		// No sneeze follows and the baby smiles instead.
		Hold(talc, nose);
		Host.Run(1.5f);
		MoveTo(talc, hair);
		Host.Run(1f);
		Assert.True(Is(bebe, "bebe_sonrie") && !bebe.GetBool("estornudando"));
		Drop(talc);
		Hold(star, cream);
		// The hold plus five returns make six touches of 0.25 each, capped at full alpha 1. It
		// then fades to 0 within 18 seconds.
		for (int i = 0; i < 5; i++)
		{
			MoveTo(star, hair);
			MoveTo(star, cream);
		}
		Drop(star);
		Assert.Equal(1f, Alpha(cream));
		Host.Run(18f);
		Assert.Equal(0f, Alpha(cream));
		Assert.Empty(Host.Exceptions);
	}
}
