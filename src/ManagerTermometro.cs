/*
 * Drives a thermometer that is dragged onto the mother's mouth. Drag start repeats the drag setup
 * inline, reparents the thermometer under the UI root at the touch point and shrinks its collider.
 * While it touches the mouth, Update counts time and forces a release after the wait. Release
 * tweens the thermometer back to its stored parent and position, and the tween's completion
 * restores the collider and calls activarPataditas on ManagerMadre. The mother's animator is
 * looked up in Update whenever it is null, and each of the start, touch, exit and release steps
 * picks her animation.
 */
using UnityEngine;

public class ManagerTermometro : UIDragDropItem {

	float NumberOfSecondsToWait;
	float timer;
	private bool isAnimationEnd;
	private bool isTouching;

	private Transform parentTermo;

	private GameObject uiRoot;
	private Vector3 termoCollider;
	private Vector3 termoPosition;
	private BoxCollider boxCollider;

	private Animator animatorMadre;
	private GameObject baseObjeto;

	private ManagerMadre managerMadre;
	private AnalyticsExcluyentChecker analyticsEC;

	private void Awake(){
		NumberOfSecondsToWait = 8;
		timer = 0f;
		parentTermo = transform.parent;
		// Original local position, the target of the return tween on release.
		termoPosition = transform.localPosition;
		isTouching = false;
		uiRoot = GameObject.Find("UI Root");
		boxCollider = GetComponent<BoxCollider>();
		baseObjeto = transform.FindChild("base").gameObject;
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker> ();
	}
	
	void Update () {
		if(animatorMadre == null){
			GameObject madre = uiRoot.transform.FindChild("Madre").gameObject;
			animatorMadre = madre.GetComponent<Animator>();
			managerMadre = madre.GetComponent<ManagerMadre>();
		}
		if(isTouching){
			timer += Time.deltaTime;
			// With the 8-second wait, about 480 frames at 60 fps pass before the forced release.
			if(timer > NumberOfSecondsToWait){
				OnDragDropRelease(null);
			}
		}
	}

	protected override void OnDragDropStart ()
	{
		// Hands off to UIRootScene2, which calls desactivarPataditas, hides the other tools and
		// resets the zoom to state 0.
		uiRoot.GetComponent<UIRootScene2>().touchTermometro();

		animatorMadre.Play("madre_termometro");
		if (mDragScrollView != null) mDragScrollView.enabled = false;

		// Disable the button
		if (mButton != null) mButton.isEnabled = false;

		// We will be handling the event
		mTouchID = UICamera.currentTouchID;

		// Find the scroll views that will be pushed as the object is dragged outside the scroll view's bounds
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);

		// Set the new parent
		if (UIDragDropRoot.root != null)
			mTrans.parent = UIDragDropRoot.root;

		// Make sure that the depth remains intact after setting a new parent
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;

		TweenPosition tw = GetComponent<TweenPosition>();
		if (tw != null) tw.enabled = false;

		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) sp.enabled = false;

		NGUITools.MarkParentAsChanged(gameObject);
		
		if (mTable != null)	mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;

		transform.parent = uiRoot.transform;
		transform.position = UICamera.lastHit.point;
		this.transform.localPosition  = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 100, this.transform.localPosition.z);
		// Shrinks the collider to a tenth in x and y, keeping z: a size of (200, 60, 1) becomes
		// (20, 6, 1). The full size is kept in termoCollider for enableCollider.
		Vector3 colliderTest = new Vector3(boxCollider.size.x / 10, boxCollider.size.y / 10, boxCollider.size.z);
		termoCollider = boxCollider.size;
		boxCollider.size = colliderTest;
		boxCollider.center = transform.FindChild("collider_position").localPosition;

		if (analyticsEC != null) {
			analyticsEC.selectItem();
		}
	}
	
	protected override void OnDragDropRelease(GameObject surface){
		GetComponent<Animation>().Play("termometro_show");
		animatorMadre.Play("idle2");
		// Marks the release; OnCollisionExit reads this flag to choose between idle2 and
		// restarting the thermometer animations.
		isAnimationEnd = true;
		base.OnDragDropRelease(surface);
		boxCollider.enabled = false;
		boxCollider.size = Vector3.zero;
		// A disabled collider gets no OnCollisionExit: the contact with the mouth ends here.
		isTouching = false;
		timer = 0;
		transform.parent = parentTermo.transform;
		// The tween calls enableCollider after 0.5 seconds, so the thermometer cannot be touched
		// again until it is back in place.
		iTween.MoveTo( gameObject, iTween.Hash("time",0.5f, "position",termoPosition, "islocal",true, "onComplete", "enableCollider", "onCompleteTarget", gameObject ));
	}

	private void enableCollider(){
		boxCollider.size = termoCollider;
		boxCollider.center = Vector3.zero;
		boxCollider.enabled = true;
		uiRoot.transform.FindChild("Madre").GetComponent<ManagerMadre>().activarPataditas();
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name == "Boca"){
			isTouching = true;
			isAnimationEnd = false;
			// Contact with the mouth stops the legacy Animation and makes the base sprite fully
			// transparent.
			animation.Stop();
			Color colorBase = baseObjeto.GetComponent<UI2DSprite>().color;
			colorBase.a = 0;
			baseObjeto.GetComponent<UI2DSprite>().color = colorBase;
			animatorMadre.Play("madre_termometro_03");
			Debug.Log("OnCollisionEnter");
		}
	}

	void OnCollisionExit(Collision collision) {
		if(collision.transform.name == "Boca"){
			// Leaving the mouth before a release restarts the thermometer's show animation and the
			// mother's thermometer pose; in both branches the timer then starts over.
			if(!isAnimationEnd){
				this.GetComponent<Animation>().Play("termometro_show");
				animatorMadre.Play("madre_termometro");
				Debug.Log("OnCollisionExit NO is END");
			}else{
				animatorMadre.Play("idle2");
				Debug.Log("OnCollisionExit is END");
			}
			isTouching = false;
			isAnimationEnd = false;
			timer = 0;
		}
	}

	private void reset_show(){
		GetComponent<Animation>().Play("termometro_show");
	}

}
