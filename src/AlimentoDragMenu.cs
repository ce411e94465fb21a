/*
 * Lets a food item be dragged out of a menu, and adds a copy of it to an object named "alimentos"
 * if the item is touching that object when released. Awake records the item's parent and local
 * position so that each release snaps it back. While dragging, the item is moved under "UI Root"
 * and its physics is made non-kinematic so collisions fire. OnCollisionEnter and OnCollisionExit
 * keep the touching flag and the target object that the release reads.
 */
using UnityEngine;

public class AlimentoDragMenu : UIDragDropItem {

	private Vector3 itemOriginalPosition;
	private GameObject uiRoot;
	private Transform itemParent;
	private Rigidbody rigidBody;
	[HideInInspector]
	private BoxCollider boxCollider;
	private UI2DSprite mySprite;
	private bool isTouching;

	private GameObject vaso;

	// Use this for initialization
	void Awake () {
		this.uiRoot = GameObject.Find("UI Root");
		this.itemParent = this.transform.parent;
		// Captured once here so every release returns the item to the same menu slot, wherever it
		// was dropped.
		this.itemOriginalPosition = this.transform.localPosition;
		this.rigidBody = this.gameObject.GetComponent<Rigidbody>();
		this.boxCollider = this.gameObject.GetComponent<BoxCollider>();
		this.mySprite = this.gameObject.GetComponent<UI2DSprite>();
		this.rigidbody.isKinematic = true;
	}
	
	protected override void OnDragDropStart() {
		this.gameObject.GetComponent<AudioSource> ().Play ();
		base.OnDragDropStart();
		this.transform.parent = this.uiRoot.transform;
		this.rigidBody.isKinematic = false;
		this.boxCollider.enabled = true;
	}

	protected override void OnDragDropRelease(GameObject surface) {
		base.OnDragDropRelease (surface);
		this.transform.parent = this.itemParent;
		this.transform.localPosition = this.itemOriginalPosition;
		this.rigidBody.isKinematic = true;
		// isTouching holds the result of the last collision enter or exit before release; it is
		// cleared after adding, so a later release without contact adds nothing.
		if (this.isTouching) {
			this.AddFood ();
			this.isTouching = false;
		}
	}

	public void forceOnDragRelease(GameObject surface){
		OnDragDropRelease (surface);
	}

	
	void OnCollisionEnter (Collision collision) {
		if (collision.transform.name == "alimentos") {
			this.isTouching = true;
			this.vaso = collision.gameObject;
		}
	}
	
	void OnCollisionExit (Collision collision) {
		if (collision.transform.name == "alimentos") {
			this.isTouching = false;
		}
	}

	private void AddFood(){
	
		GameObject food = NGUITools.AddChild (this.vaso, Resources.Load ("Prefabs/alimento_vaso_batidora", typeof(GameObject)) as GameObject);

		UI2DSprite foodSprite = food.GetComponent<UI2DSprite> ();
		// The blender sprite is looked up by the dragged sprite's name, so each menu sprite needs
		// an asset of the same name under Sprites/batidora.
		Sprite vasoSprite = Resources.Load<Sprite>("Sprites/batidora/"+this.mySprite.sprite2D.name);
		foodSprite.sprite2D = vasoSprite;

		Vector3 tempLocalPosition = food.transform.localPosition;
		// Scatters the new piece inside a 120 by 80 box centred on the prefab's local origin in
		// the container.
		tempLocalPosition.x = Random.Range(-60.0f,60.0f);
		tempLocalPosition.y = Random.Range(-40.0f,40.0f);

		food.transform.localPosition = tempLocalPosition;
	}
}
