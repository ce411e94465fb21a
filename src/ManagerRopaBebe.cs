/*
 * Lets a dragged clothing item be dropped onto a figure and shown on it. While the item is dragged
 * it becomes a physics body, so touching a collider named "ColliderBebe" or "ColliderBebe2"
 * records that figure's "ropa_bebe" container. On release, the item's name gives a slot key and
 * its sprites are loaded from Resources. Conflicting slots in the container are cleared, then the
 * new sprites are assigned, positioned and tinted, and the item springs back to where it started.
 * OnDragDropStart must run before OnDragDropRelease, because it saves the collider size, the start
 * position and the scroll-view owner that the release restores.
 */
using UnityEngine;



public class ManagerRopaBebe : UIDragDropItem {
	/// <summary>
	/// Awake sets this to the direct parent, but OnDragDropStart replaces it with the grandparent,
	/// which is the object whose UIScrollView is toggled.
	/// </summary>
	private GameObject realParent;
	/// <summary>
	/// Set by OnCollisionEnter and cleared by OnCollisionExit and at the end of every release; a
	/// drop applies clothing only while it is true.
	/// </summary>
	private bool isTouching;
	private int numAntojoTouched;
	private static GameObject lastObject;
	private Rigidbody rigidBody;
	private BoxCollider boxCollider;
	/// <summary>
	/// Collider size saved at drag start and put back on release, because the drag shrinks the
	/// collider to a unit cube.
	/// </summary>
	private Vector3 initTam;
	/// <summary>
	/// Local position at drag start; SpringPosition returns the item here after every drop.
	/// </summary>
	private Vector3 posInit;

	private bool isCamisetaOcio;
	
	/// <summary>
	/// The "ropa_bebe" object of the figure currently touched. Its children are the clothing slots,
	/// found by exact name.
	/// </summary>
	private GameObject ropaBebe;

	/// <summary>
	/// A value-type struct whose string fields OnEnable fills with the slot child names, so
	/// comparisons and FindChild calls use the same strings.
	/// </summary>
	private Ropa ropa;

	/// <summary>
	/// This item's own sprite. Its sprite name is the first Resources path tried on a drop.
	/// </summary>
	private UI2DSprite myUi2dSprite;

	void Awake(){
		this.realParent = this.gameObject.transform.parent.gameObject;
		this.rigidBody = this.gameObject.GetComponent<Rigidbody>();
		this.boxCollider = this.gameObject.GetComponent<BoxCollider>();
		rigidbody.isKinematic = true;
		this.myUi2dSprite = this.gameObject.GetComponent<UI2DSprite>();
	}

	// Use this for initialization
	void OnEnable () {

		// Each value equals its field name and must match a child name under "ropa_bebe". The
		// manopla field is never filled here, so it stays null.
		ropa.vestido = "vestido";
		ropa.pantalon = "pantalon";
		ropa.calcetines = "calcetines";
		ropa.pijama = "pijama";
		ropa.gafas = "gafas";
		ropa.camiseta = "camiseta";
		ropa.diadema = "diadema";
		ropa.gorro = "gorro";
		ropa.zapatos = "zapatos";
		ropa.falda = "falda";
		ropa.body = "body";
		ropa.rebeca = "rebeca";
		ropa.coletero = "coletero";
		ropa.disfraz = "disfraz";
		ropa.leggins = "leggins";
	}
	
	void Update () {

		
	}
	/// <summary>
	/// If the item has a PurchaseItem child, the store opens and no drag state is set up. Otherwise
	/// scrolling is disabled so the drag does not move the list.
	/// </summary>
	protected override void OnDragDropStart ()
	{
		PurchaseItem purchaseObject = this.gameObject.GetComponentInChildren<PurchaseItem>();
		if(purchaseObject != null){
			Debug.Log("XXXXXX");
			purchaseObject.showStore();
		}else{			
			this.mTrans = transform;
			this.realParent = this.mTrans.parent.parent.gameObject;
			this.realParent.GetComponent<UIScrollView>().enabled = false;
			this.initTam = this.boxCollider.size;
			this.boxCollider.size = Vector3.one;
			this.posInit = this.transform.localPosition;
			
			base.OnDragDropStart();
			// Turning kinematic off lets the dragged item raise OnCollisionEnter and
			// OnCollisionExit against the figure's colliders.
			rigidBody.isKinematic = false;
			boxCollider.enabled = true;
		}
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		this.realParent.GetComponent<UIScrollView>().enabled = true;
		rigidBody.isKinematic = true;
		if(isTouching && ropaBebe !=null){
			// Slot key from the object name, for example "gorro_rojo" gives "gorro". Names
			// containing "zOcio" take the second underscore segment instead. A name without an
			// underscore makes Split(...)[1] throw.
			string keyRopa = this.transform.name;
			if(!keyRopa.Contains("zOcio")){
				keyRopa = this.transform.name.Split('_')[0];
			}else{ 
				keyRopa = this.transform.name.Split('_')[1];
			}
			Debug.Log(this.transform.name);
			// A single sprite named after the item's current sprite is tried first. Only if that
			// fails are "<name>_01", "_02" and "_03" loaded, so parts 2 and 3 exist only in this
			// fallback.
			Sprite sprite01 = loadSprite("Sprites/ropa_bebe/",this.myUi2dSprite.sprite2D.name);
			Sprite sprite02 = null;
			Sprite sprite03 = null;
			if(sprite01 == null){
				sprite01 = loadSprite("Sprites/ropa_bebe/",this.name+"_01");
				sprite02 = loadSprite("Sprites/ropa_bebe/",this.name+"_02");
				sprite03 = loadSprite("Sprites/ropa_bebe/",this.name+"_03");
			}
			
			GameObject spriteRopa1 = null;
			GameObject spriteRopa2 = null;
			GameObject spriteRopa3 = null;
			// Part 3 is looked up only when part 2 exists, and the child must then exist, since
			// FindChild returning null makes .gameObject throw.
			if(sprite02 != null){
				spriteRopa2 = ropaBebe.transform.FindChild(keyRopa+"_02").gameObject;
				if(sprite03 != null){
					spriteRopa3 = ropaBebe.transform.FindChild(keyRopa+"_03").gameObject;
				}
			}
			
			
			
			// This runs only when the extracted key itself contains "zOcio". A key containing
			// "camiseta" targets the "camiseta_03" slot as part 3 and sets isCamisetaOcio.
			if(keyRopa.Contains("zOcio")){	
				if(keyRopa.Contains("camiseta")){
					isCamisetaOcio = true;
					spriteRopa3 = ropaBebe.transform.FindChild("camiseta_03").gameObject;
				}
				keyRopa = this.transform.name.Split('_')[1];
			}
			
			// The container must have a child named exactly keyRopa; otherwise this line throws
			// and nothing is applied.
			spriteRopa1 = ropaBebe.transform.FindChild(keyRopa).gameObject;
			
			//pixed
			spriteRopa1.GetComponent<UI2DSprite>().MakePixelPerfect();
			
			
			// Exclusive-slot rules run before the new sprite is assigned. Placing a vestido or
			// body empties the trousers, skirt, body, vestido and camiseta slots, including their
			// _02 and _03 parts.
			if(keyRopa == ropa.vestido || keyRopa == ropa.body){
				//body
				ropaBebe.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				
				ropaBebe.transform.FindChild(this.ropa.vestido).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = null;
				
				ropaBebe.transform.FindChild(this.ropa.camiseta).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.camiseta+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.camiseta+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				
			}
			
			// pantalon and falda replace each other and also clear body and vestido.
			if(keyRopa == ropa.pantalon || keyRopa == ropa.falda){
				ropaBebe.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = null;
				
				ropaBebe.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				
				ropaBebe.transform.FindChild(this.ropa.vestido).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
			}
			
			// camiseta and rebeca clear each other together with vestido and body.
			if(keyRopa == ropa.camiseta || keyRopa == ropa.rebeca){
				
				ropaBebe.transform.FindChild(this.ropa.vestido).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				
				ropaBebe.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				
				ropaBebe.transform.FindChild(this.ropa.camiseta).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.camiseta+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.camiseta+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.rebeca).GetComponent<UI2DSprite>().sprite2D = null;
			}
			
			// Hair items remove the gorro. They remove the body only when a third body part is
			// showing, which is tested through body_03.
			if(keyRopa == ropa.diadema || keyRopa == ropa.coletero){
				ropaBebe.transform.FindChild(this.ropa.gorro).GetComponent<UI2DSprite>().sprite2D = null;
				if(ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D != null){
					ropaBebe.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
					ropaBebe.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
					ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				}
			}
			
			// gorro removes both hair items, and removes the body under the same body_03 condition
			// as above.
			if(keyRopa == ropa.gorro ){
				ropaBebe.transform.FindChild(this.ropa.diadema).GetComponent<UI2DSprite>().sprite2D = null;
				ropaBebe.transform.FindChild(this.ropa.coletero).GetComponent<UI2DSprite>().sprite2D = null;
				
				if(ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D != null){
					ropaBebe.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
					ropaBebe.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
					ropaBebe.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				}
			}
			
			//1
			if(spriteRopa1.GetComponent<UI2DSprite>().sprite2D != sprite01){
				spriteRopa1.GetComponent<UI2DSprite>().sprite2D = sprite01;
				this.checkCustomPosition(spriteRopa1);
				this.checkColorSprite(spriteRopa1);
			}
			//2
			if(sprite02 != null && spriteRopa2.GetComponent<UI2DSprite>().sprite2D != sprite02){
				// The sprite and texture being replaced in parts 2 and 3 are unloaded before the
				// new ones are assigned.
				Resources.UnloadAsset(spriteRopa2.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(spriteRopa2.GetComponent<UI2DSprite>().mainTexture);
				spriteRopa2.GetComponent<UI2DSprite>().sprite2D = sprite02;
				this.checkCustomPosition(spriteRopa2);
				this.checkColorSprite(spriteRopa2);
			}
			//3
			if(sprite03 != null && spriteRopa3.GetComponent<UI2DSprite>().sprite2D != sprite03){
				Resources.UnloadAsset(spriteRopa3.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(spriteRopa3.GetComponent<UI2DSprite>().mainTexture);
				spriteRopa3.GetComponent<UI2DSprite>().sprite2D = sprite03;
				this.checkCustomPosition(spriteRopa3);
				this.checkColorSprite(spriteRopa3);

				// Any item with a third part also clears the gorro slot.
				ropaBebe.transform.FindChild(this.ropa.gorro).GetComponent<UI2DSprite>().sprite2D = null;

			}
			// A "destello_scn5" prefab is parented to the main slot at its origin and destroyed
			// after 2 seconds.
			GameObject destello = (GameObject)Instantiate(Resources.Load("destello_scn5")); 
			destello.transform.parent = spriteRopa1.transform;
			destello.transform.localScale = Vector3.one;
			destello.transform.localPosition = Vector3.zero;
			Destroy(destello,2);
			
			
			// A "tutorial_dress" object is removed after the first drop that lands on a figure.
			GameObject tutorial = GameObject.Find("tutorial_dress");
			if (tutorial != null)
			{
				Destroy(tutorial);
			}
		}
		
		// Runs on every release, hit or miss: the touch flag is reset, the collider size restored
		// and the item sprung back with strength 15.
		base.OnDragDropRelease(surface);
		isTouching = false;
		this.boxCollider.size = initTam;
		SpringPosition.Begin(this.gameObject,this.posInit,15);
	}
	
	void OnCollisionEnter(Collision collision){
		
		if(collision.collider.name == "ColliderBebe" || collision.collider.name == "ColliderBebe2"){
			isTouching = true;	
			// The container is looked up as a sibling of the collider named "ropa_bebe" under the
			// collider's parent.
			this.ropaBebe = collision.collider.gameObject.transform.parent.FindChild("ropa_bebe").gameObject;
		}
		
	}
	void OnCollisionExit(Collision collision){		
		if(collision.collider.name == "ColliderBebe" || collision.collider.name == "ColliderBebe2"){
			isTouching = false;
			ropaBebe = null;
		}
		
	}
	
	
	/// <summary>
	/// Tints a slot only when its sprite name contains "zOcio". The color comes from the third
	/// underscore segment of this item's name, so "zOcio_camiseta_azul" selects "azul". Names with
	/// fewer than three segments throw, and unknown names fall to white.
	/// </summary>
	private void checkColorSprite(GameObject ropa){
		UI2DSprite ui2dSprite = ropa.GetComponent<UI2DSprite>(); 
		Sprite sprite = ui2dSprite.sprite2D;
		if(sprite !=null){
			Debug.Log("**** "+ ropa.name+" isOcio:"+sprite.name.Contains("zOcio"));
			
			Color color = new Color(255,255,255);
			if(sprite.name.Contains("zOcio")){
				Debug.Log ("**** entra2 "+this.transform.name.Split('_')[2]);
				switch(this.transform.name.Split('_')[2])
				{
					case "amarillo" :
						color = new Color(241/255f,207/255f,107/255f);
						break;
					case "azul" :
						color  = new Color(134/255f,230/255f,255/255f);
						break;
					case "blanco" :
						color  = new Color(255/255f,255/255f,255/255f);
						break;
					case "morado" :
						color  = new Color(177/255f,112/255f,214/255f);
						break;
					case "naranja" :
						color  = new Color(254/255f,141/255f,99/255f);
						break;
					case "negro" :
						color  = new Color(111/255f,111/255f,111/255f);
						break;
					case "rojo" :
						color  = new Color(255/255f, 105/255f,106/255f);
						break;
					case "rosa" :
						color  = new Color(243/255f, 134/255f,201/255f);
						break;
					case "verde" :
						color  = new Color(149/255f, 226/255f,122/255f);
						break;
					default :
						color  = new Color(255/255f, 255/255f,255/255f);
						break;
				}
			}
			ui2dSprite.color =color;
		}
	}
	
	
	/// <summary>
	/// The sprite is made pixel-perfect first, then a CustomPositionByName entry for its sprite
	/// name may override position and scale. Without an entry, only the position is reset to
	/// initialPosition and the scale keeps its pixel-perfect value.
	/// </summary>
	private void checkCustomPosition(GameObject ropa){
		Debug.Log("POSICION ROPA BEBE: "+ropa.name);
		ropa.GetComponent<UI2DSprite>().MakePixelPerfect();
		CustomPositionByName customPosition = ropa.GetComponent<CustomPositionByName>();
		if(customPosition != null){
			CustomPosition posicion = customPosition.GetCustomPosition(customPosition.GetComponent<UI2DSprite>().sprite2D.name);
			if(posicion != null){
				
				ropa.transform.localPosition = posicion.newPosition;
				ropa.transform.localScale = posicion.newScale;
			}else{
				ropa.transform.localPosition = customPosition.initialPosition;
				
			}
		}
	}	
	
	/// <summary>
	/// Clears seven accessory slots on every object tagged "bebe"; each must have those children
	/// under "ropa_bebe".
	/// </summary>
	public void resetAccesories(){
		GameObject[] bebes = GameObject.FindGameObjectsWithTag("bebe");
		foreach(GameObject bebe in bebes){
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.coletero).GetComponent<UI2DSprite>().sprite2D = null;
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.diadema).GetComponent<UI2DSprite>().sprite2D = null;
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.gorro).GetComponent<UI2DSprite>().sprite2D = null;
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.gafas).GetComponent<UI2DSprite>().sprite2D = null;
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.disfraz).GetComponent<UI2DSprite>().sprite2D = null;
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.leggins).GetComponent<UI2DSprite>().sprite2D = null;
			bebe.transform.FindChild("ropa_bebe/"+this.ropa.zapatos).GetComponent<UI2DSprite>().sprite2D = null;
		}
	}
	/// <summary>
	/// Opens the store the same way a drag start does when the item has a PurchaseItem child.
	/// </summary>
	public void checkStore(){
		PurchaseItem purchaseObject = this.gameObject.GetComponentInChildren<PurchaseItem>();
		if(purchaseObject != null){
			Debug.Log("XXXXXX");
			purchaseObject.showStore();
		}
		
	}
	
	/// <summary>
	/// Returns null when Resources has no Sprite at path+name, which OnDragDropRelease uses to
	/// choose single or multipart loading.
	/// </summary>
	private Sprite loadSprite(string path, string nameSprite){
		return  Resources.Load<Sprite>(path+nameSprite);
	}
	
	
	public struct Ropa{
		public string vestido;
		public string pantalon;
		public string calcetines;
		public string manopla;
		public string pijama;
		public string gafas;
		public string camiseta;
		public string diadema;
		public string gorro;
		public string zapatos;
		public string falda;
		public string body;
		public string rebeca;
		public string coletero;
		public string disfraz;
		public string leggins;

	}
	public string atlas;

}
