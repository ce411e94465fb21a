/*
 * A drag-and-drop clothing item for the outfit built under the scene object "ropa_madre". If a
 * PurchaseItem child is present, starting a drag opens the store instead. Otherwise the item is
 * dragged with physics enabled, and isTouching records contact with a collider named "Collider".
 * On release over that collider, sprites are loaded from Resources under Sprites/ropa_madre/ and
 * put on the matching slot children, and slots that clash are cleared. In every release case the
 * item then springs back to its start position.
 */
using UnityEngine;

public class ManagerRopaMadre : UIDragDropItem
{
	/// <summary>
	/// Slot name keys, filled in OnEnable and compared with the prefix of the dragged item's name.
	/// </summary>
	public struct Ropa
	{
		public string vestido;
		public string pantalon;
		public string bolso;
		public string falda;
		public string gafas;
		public string joya_abajo;
		public string joya_arribaBroche;
		public string joya_arribaDiadema;
		public string joya_arribaPendiente;
		public string joya_arribaCollar;
		public string sombrero;
		public string top;
		public string joya_abajoPulseras;
	}
	
	/// <summary>
	/// Set to the direct parent in Awake, then replaced at drag start by the grandparent, which
	/// must carry a UIScrollView.
	/// </summary>
	private GameObject realParent;
	/// <summary>
	/// Set and cleared by the collision callbacks; read on release to decide whether the item is
	/// equipped.
	/// </summary>
	private bool isTouching = false;
	private int numAntojoTouched = 0;
	private Rigidbody rigidBody;
	private BoxCollider boxCollider;
	/// <summary>
	/// initTam and posInit are saved at drag start and restored on release.
	/// </summary>
	private Vector3 initTam;
	private Vector3 posInit;
	private GameObject particula;
	private Ropa ropa;
	private UI2DSprite myUi2dSprite;
	/// <summary>
	/// When true, a second layer sprite named base + "_02" is loaded; estaDividido does the same
	/// for "_03".
	/// </summary>
	public bool tieneMascara = false;
	public bool estaDividido = false;
	public string atlas = "";
	
	void OnEnable() {
		ropa.vestido = "vestido";
		ropa.pantalon = "pantalon";
		ropa.bolso = "bolso";
		ropa.falda = "falda";
		ropa.gafas = "gafas";
		ropa.joya_abajo = "joyaAbajo";
		ropa.joya_abajoPulseras = "joyaAbajoPulseras";
		ropa.joya_arribaBroche = "joyaArribaBroche";
		ropa.joya_arribaPendiente = "joyaArribaPendiente";
		ropa.joya_arribaDiadema = "joyaArribaDiadema";
		ropa.joya_arribaCollar = "joyaArribaCollar";
		ropa.sombrero = "sombrero";
		ropa.top = "top";
	}
	
	void Awake() {
		realParent = this.transform.parent.gameObject;
		rigidBody = this.gameObject.GetComponent<Rigidbody> ();
		boxCollider = this.gameObject.GetComponent<BoxCollider> ();
		// The body stays kinematic at rest and only becomes dynamic while dragged.
		rigidbody.isKinematic = true;
		myUi2dSprite = this.gameObject.GetComponent<UI2DSprite> ();
	}
	
	protected override void OnDragDropStart ()
	{
		PurchaseItem purchaseItem;
		
		purchaseItem = this.gameObject.GetComponentInChildren<PurchaseItem>();
		
		if (purchaseItem != null)
		{
			Debug.Log("XXXXXX");
			purchaseItem.showStore();
		}
		else
		{
			// Scrolling is disabled so the drag does not also move the list. The collider shrinks
			// to unit size for the drag, and physics is switched on so OnCollisionEnter can fire.
			mTrans = transform;
			realParent = mTrans.parent.parent.gameObject;
			realParent.GetComponent<UIScrollView>().enabled = false;
			initTam = boxCollider.size;
			boxCollider.size = Vector3.one;
			posInit = this.transform.localPosition;
			base.OnDragDropStart ();
			
			rigidBody.isKinematic = false;
			boxCollider.enabled = true;
		}
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		realParent.GetComponent<UIScrollView>().enabled = true;
		rigidBody.isKinematic = true;
		if (isTouching)
		{
			// The slot key is the object name up to the first underscore, e.g. "top_4" gives
			// "top".
			string ropaSelected = transform.name.Split('_')[0];
			Sprite spriteZ01 = loadSprite("Sprites/ropa_madre/",myUi2dSprite.sprite2D.name);
			// Drops the last three characters of the sprite name, e.g. "vestido_07_01" becomes
			// "vestido_07", to which "_02" or "_03" is appended.
			string nameZ01 = myUi2dSprite.sprite2D.name.Substring(0,myUi2dSprite.sprite2D.name.Length-3);
			Sprite spriteZ02 = null;
			if(tieneMascara)
			{
				spriteZ02 = loadSprite("Sprites/ropa_madre/",nameZ01+"_02");
			}
			
			Sprite spriteZ03 = null;
			if(estaDividido)
			{
				spriteZ03 = loadSprite("Sprites/ropa_madre/",nameZ01+"_03");
			}
			
			GameObject rootRopa = GameObject.Find("ropa_madre");
			GameObject gameObjectZ01 = null;
			GameObject gameObjectZ02 = null;
			GameObject gameObjectZ03 = null;
			// A dress fills three layer slots, and top and bag fill two each, with both cleared
			// first. Any other key names a single child exactly.
			if(ropaSelected == ropa.vestido)
			{
				gameObjectZ03 = rootRopa.transform.FindChild(ropaSelected+"_03").gameObject;
				gameObjectZ02 = rootRopa.transform.FindChild(ropaSelected+"_02").gameObject;
				gameObjectZ01 = rootRopa.transform.FindChild(ropaSelected+"_01").gameObject;
			}
			else if(ropaSelected == ropa.top)
			{
				gameObjectZ02 = rootRopa.transform.FindChild(ropaSelected+"_02").gameObject;
				gameObjectZ01 = rootRopa.transform.FindChild(ropaSelected+"_01").gameObject;
				rootRopa.transform.FindChild(ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.top+"_02").GetComponent<UI2DSprite>().sprite2D = null;
			}
			else if(ropaSelected == ropa.bolso)
			{
				gameObjectZ02 = rootRopa.transform.FindChild(ropaSelected+"_02").gameObject;
				gameObjectZ01= rootRopa.transform.FindChild(ropaSelected+"_01").gameObject;
				rootRopa.transform.FindChild(ropa.bolso+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.bolso+"_02").GetComponent<UI2DSprite>().sprite2D = null;
			}
			else
			{
				gameObjectZ01 = rootRopa.transform.FindChild(ropaSelected).gameObject;
			}
			
			// Read before any slot changes, so a non-null value means a dress was worn when the
			// drop started.
			Sprite spriteVestido = rootRopa.transform.FindChild(ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D;
			
			if(gameObjectZ01.activeSelf == false)
			{
				gameObjectZ01.SetActive(true);
			}
			
			
			// A dress replaces trousers, both top layers and dress layers 2 and 3; layer 1 is
			// overwritten below.
			if(ropaSelected == ropa.vestido)
			{
				rootRopa.transform.FindChild(ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.top+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_03").GetComponent<UI2DSprite>().sprite2D = null;
			}
			// Trousers over a worn dress clear the dress and fill the top slot with a default
			// sprite. The name gets the "03c_" prefix when UI Root has a UIRootScene3c component.
			if(ropaSelected == ropa.pantalon && spriteVestido != null)
			{
				rootRopa.transform.FindChild(ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				
				//Setea la falda por el top
		    	UIRootScene3c myRoot = GameObject.Find("UI Root").GetComponent<UIRootScene3c>();
		    	string categoryTitle = "top_00";
		    	if(myRoot != null){
						categoryTitle = "03c_top_00";
			    }
				rootRopa.transform.FindChild(ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = loadSprite("Sprites/ropa_madre/",categoryTitle);
				checkCustomPosition(rootRopa.transform.FindChild(ropa.top+"_01").gameObject);
			}
			// A top over a worn dress clears the dress and puts a default skirt sprite into the
			// pantalon slot, using the same "03c_" prefix rule.
			if(ropaSelected == ropa.top && spriteVestido != null)
			{
				rootRopa.transform.FindChild(ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.vestido+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				rootRopa.transform.FindChild(ropa.top+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				
				//Setea el top por la falda
		    	UIRootScene3c myRoot = GameObject.Find("UI Root").GetComponent<UIRootScene3c>();
		    	string categoryTitle = "falda_00";
		    	if(myRoot != null){
						categoryTitle = "03c_falda_00";
			    }

				rootRopa.transform.FindChild(ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = loadSprite("Sprites/ropa_madre/",categoryTitle);
				checkCustomPosition(rootRopa.transform.FindChild(ropa.pantalon).gameObject);
			}
			Debug.Log("POSICION ROPA 1: "+gameObjectZ01.name + spriteZ01.name);
			// Swaps only when the sprite differs. The old sprite and its texture are unloaded
			// first, then the slot is laid out again for the new sprite.
			if(gameObjectZ01.GetComponent<UI2DSprite>().sprite2D != spriteZ01)
			{
				Resources.UnloadAsset(gameObjectZ01.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(gameObjectZ01.GetComponent<UI2DSprite>().mainTexture);

				gameObjectZ01.GetComponent<UI2DSprite>().sprite2D = spriteZ01;
				checkCustomPosition(gameObjectZ01);
			}
			
			// The second and third layers change only when their sprites were loaded, that is,
			// when tieneMascara or estaDividido is set.
			if(spriteZ02 != null && gameObjectZ02.GetComponent<UI2DSprite>().sprite2D != spriteZ02)
			{
				Resources.UnloadAsset(gameObjectZ02.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(gameObjectZ02.GetComponent<UI2DSprite>().mainTexture);
				
				gameObjectZ02.GetComponent<UI2DSprite>().sprite2D = spriteZ02;
				checkCustomPosition(gameObjectZ02);
			}
			
			if(spriteZ03 != null && gameObjectZ03.GetComponent<UI2DSprite>().sprite2D != spriteZ03)
			{
				Resources.UnloadAsset(gameObjectZ03.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(gameObjectZ03.GetComponent<UI2DSprite>().mainTexture);
				
				gameObjectZ03.GetComponent<UI2DSprite>().sprite2D = spriteZ03;
				checkCustomPosition(gameObjectZ03);
			}
			
			// A flash effect is parented to the main slot at local origin and destroyed after 2
			// seconds, and a "tutorial_dress" object is removed if one exists.
			GameObject destello = Instantiate(Resources.Load("destello_scn5")) as GameObject;
			destello.transform.parent = gameObjectZ01.transform;
			destello.transform.localScale = Vector3.one;
			destello.transform.localPosition = Vector3.zero;
			
			DestroyObject(destello,2);
			
			GameObject tutoDress = GameObject.Find("tutorial_dress");
			
			if(tutoDress != null)
			{
				Destroy(tutoDress);
			}
		}
		
		// Runs whether or not the drop landed: touching is reset, the collider regains its size
		// and the item springs back to posInit with strength 15.
		base.OnDragDropRelease (surface);
		isTouching = false;
		boxCollider.size = initTam;
		SpringPosition.Begin(this.gameObject,posInit,15f);
		
	}
	
	/// <summary>
	/// Only a collider named exactly "Collider" counts as the drop target.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		if(collision.collider.name == "Collider")
		{
			isTouching = true;
		}
		
	}
	
	void OnCollisionExit (Collision collision) {
		if(collision.collider.name == "Collider")
		{
			isTouching = false;
		}
	}
	
	/// <summary>
	/// Applies MakePixelPerfect, then any per-sprite placement from CustomPositionByName. A
	/// matching entry sets position and scale. With no match, only the initial position is restored
	/// and the pixel-perfect scale is kept.
	/// </summary>
	void checkCustomPosition(GameObject ropa)
	{
		Debug.Log("POSICION ROPA: "+ropa.name);
		ropa.GetComponent<UI2DSprite>().MakePixelPerfect();
		
		CustomPositionByName customPosition = ropa.GetComponent<CustomPositionByName>();
		if(customPosition != null)
		{
			CustomPosition custPos = customPosition.GetCustomPosition(customPosition.GetComponent<UI2DSprite>().sprite2D.name);
			
			if(custPos != null)
			{
				ropa.transform.localPosition = custPos.newPosition;
				ropa.transform.localScale = custPos.newScale;
			}
			else
			{
				ropa.transform.localPosition = customPosition.initialPosition;
			}
			
		}
	}
	
	/// <summary>
	/// Clears the accessory slots. In the maternity dress-up scene the bag has two layers plus a
	/// bracelet slot, while the dress-up scene uses a single "bolso" child; in other scenes no bag
	/// slot is touched. The glasses, jewellery and hat slots are cleared in every scene.
	/// </summary>
	public void resetAccesories()
	{
		GameObject rootRopa = GameObject.Find("ropa_madre");
		if(Application.loadedLevel == ScenesConstants.SCENE_MATERNITY_DRESS_UP)
		{
			rootRopa.transform.FindChild(ropa.bolso+"_01").GetComponent<UI2DSprite>().sprite2D = null;
			rootRopa.transform.FindChild(ropa.bolso+"_02").GetComponent<UI2DSprite>().sprite2D = null;
			rootRopa.transform.FindChild(ropa.joya_abajoPulseras).GetComponent<UI2DSprite>().sprite2D = null;
		}
		else if(Application.loadedLevel == ScenesConstants.SCENE_DRESS_UP)
		{
			rootRopa.transform.FindChild(ropa.bolso).GetComponent<UI2DSprite>().sprite2D = null;
		}
		
		rootRopa.transform.FindChild(ropa.gafas).GetComponent<UI2DSprite>().sprite2D = null;
		rootRopa.transform.FindChild(ropa.joya_abajo).GetComponent<UI2DSprite>().sprite2D = null;
		rootRopa.transform.FindChild(ropa.joya_arribaBroche).GetComponent<UI2DSprite>().sprite2D = null;
		rootRopa.transform.FindChild(ropa.joya_arribaCollar).GetComponent<UI2DSprite>().sprite2D = null;
		rootRopa.transform.FindChild(ropa.joya_arribaDiadema).GetComponent<UI2DSprite>().sprite2D = null;
		rootRopa.transform.FindChild(ropa.joya_arribaPendiente).GetComponent<UI2DSprite>().sprite2D = null;
		rootRopa.transform.FindChild(ropa.sombrero).GetComponent<UI2DSprite>().sprite2D = null;
	}
	
	/// <summary>
	/// The same store check as at drag start, without starting a drag.
	/// </summary>
	public void checkStore()
	{
		PurchaseItem purchaseItem;
		
		purchaseItem = this.gameObject.GetComponentInChildren<PurchaseItem>();
		
		if (purchaseItem != null)
		{
			Debug.Log("XXXXXX");
			purchaseItem.showStore();
		}
	}
	
	/// <summary>
	/// Resources.Load returns null when no sprite exists at the combined path.
	/// </summary>
	private Sprite loadSprite(string path, string nameSprite)
	{
		Sprite mySprite = Resources.Load<Sprite>(path+nameSprite);
		return mySprite;
	}
}
