/*
 * Keeps a vitamin level between 0 and 4, shown by a bar, and lets a pill be dragged onto the
 * mother's mouth to raise it. Update lowers the level by one every 30 seconds without a vitamin
 * and sets the mother's fever flag when it reaches 0. A drop on the mouth calls darVitamina, which
 * resets that timer and, below the maximum, raises the level, plays an accept animation and calls
 * checkFiebre on ManagerMadre; a miss tweens the pill back. The bar appears on the first drag and
 * is hidden through hide.
 */
using UnityEngine;

public class ManagerVitaminas : UIDragDropItem{

	public int actualValue;
	private int maxValue;

	double NumberOfSecondsToWait;
	double timer;
	
	private GameObject uiRoot;
	private Transform ParentPild;
	private Vector3 pildCollider;

	private bool isTouching;

	private GameObject barra;
	private bool isVisible;

	private Vector3 pildFailedPosition;

	private GameObject rubia;

	private bool isDraggin;

	private AnalyticsExcluyentChecker analyticsEC;

	static int randomValue;

	private void Awake(){
		maxValue = 4;
		actualValue = 1;
		NumberOfSecondsToWait = 30;
		timer = 0;
		uiRoot = GameObject.Find("UI Root");
		isTouching = false;
		barra = uiRoot.transform.FindChild("barra_vitaminas").gameObject;
		// Init runs one second later and plays the rise animation for the starting level,
		// vit_subir_01.
		Invoke("Init", 1.0f);
		isVisible = false;
		isDraggin = false;
		randomValue = 0;
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker> ();
	}

	protected override void Start ()
	{
		base.Start ();
	}
	
	void Init () {
		barra.gameObject.animation.Play("vit_subir_0"+actualValue);
	}

	void Update () {
		timer += Time.deltaTime;
		// The clip name uses the level before the decrement: at 3 it plays vit_bajar_03 and the
		// level becomes 2. At 0 the decay stops.
		if(timer > NumberOfSecondsToWait && actualValue > 0){
			timer = 0;
			barra.gameObject.animation.Play("vit_bajar_0"+actualValue);
			Debug.Log ("vit_bajar_0"+actualValue);
			actualValue--;
			if(actualValue == 0){
				if(rubia == null){
					rubia = uiRoot.transform.FindChild("Madre").gameObject;
				}
				rubia.GetComponent<Animator>().SetBool("tieneFiebre", true);
			}
		}
	}

	public void darVitamina(){
		// The timer restarts on every call, even when the mother is still in an accept animation
		// and nothing else changes.
		timer = 0;

		if(rubia == null){
			rubia = uiRoot.transform.FindChild("Madre").gameObject;
		}

		if(!rubia.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas")){
			if(!rubia.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas_02")){
				if(actualValue < maxValue){
					// This static field belongs to this class alone, so it alternates apart from
					// the one in ManagerAntojos; here a nonzero value picks acepta_vitaminas.
					if(randomValue!=0){
						rubia.GetComponent<Animator>().Play("acepta_vitaminas");
					}else{
						rubia.GetComponent<Animator>().Play("acepta_vitaminas_02");
					}
					randomValue ++;
					randomValue %=2;
					actualValue ++;
					barra.gameObject.animation.Play("vit_subir_0"+actualValue);
					rubia.GetComponent<ManagerMadre>().checkFiebre();
				}else{
					rubia.GetComponent<Animator>().Play("rechaza_vitaminas2");
				}
			}
		}

	}

	protected override void OnDragDropStart ()
	{
		uiRoot.GetComponent<UIRootScene2>().touchVitamina();
		if(rubia == null){
			rubia = uiRoot.transform.FindChild("Madre").gameObject;
		}
		rubia.GetComponent<Animator>().Play("madre_espera_pastilla");
		if(!isVisible){
			Debug.Log("****NO ES VISIBLE");
			barra.gameObject.animation.Play("barra_vida_aparecer");
			isVisible = true;
		}

		base.OnDragDropStart();
		ParentPild = transform.parent;
		GetComponent<UI2DSprite>().enabled = true;
		transform.parent = uiRoot.transform;
		transform.position = UICamera.lastHit.point;
		this.transform.localPosition  = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 100, this.transform.localPosition.z);
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		Vector3 pildTest = Vector3.zero;
		// While dragged, the collider takes the sprite's local width and height with z 0; the
		// earlier size is saved in pildCollider and restored on release.
		pildTest.x = GetComponent<UI2DSprite>().localSize.x;
		pildTest.y = GetComponent<UI2DSprite>().localSize.y;
		boxCollider.enabled = true;
		pildCollider = boxCollider.size;
		boxCollider.size = pildTest;
		isDraggin = true;
		if (analyticsEC != null) {
			analyticsEC.selectItem();
		}
	}

	protected override void OnDragDropRelease(GameObject surface){
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		boxCollider.size = pildCollider;
		transform.parent = ParentPild.transform;

		if(rubia == null){
			rubia = uiRoot.transform.FindChild("Madre").gameObject;
		}
		rubia.GetComponent<Animator>().Play("idle2");

		base.OnDragDropRelease(surface);
		// A drop on the mouth snaps the pill to its parent's origin and hides it at once; a miss
		// makes the sprite visible and tweens it there over 0.5 seconds before hiding it.
		if(isTouching){
			this.transform.localPosition = Vector3.zero;
			darVitamina();
			disableSprite();
		}else{
			pildFailedPosition = this.transform.localPosition;
			GetComponent<UI2DSprite>().enabled = true;
			iTween.MoveTo( gameObject, iTween.Hash("time",0.5f, "position", new Vector3(0,0,0), "islocal",true, "onComplete", "disableSprite", "onCompleteTarget", gameObject ));
		}	
	}

	void disableSprite(){
		GetComponent<UI2DSprite>().enabled = false;
		this.transform.localPosition = Vector3.zero;
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name == "Boca"){
			isTouching = true;
		}
	}

	void OnCollisionExit(Collision collision) {
		if(collision.transform.name == "Boca"){
			isTouching = false;
		}
	}

	public void hide(){
		if(isVisible){
			Debug.Log("****ES VISIBLE");
			barra.gameObject.animation.Play("barra_vida_desaparecer");
			isVisible = false;
		}
	}

	public void resetVitaminas(){
		timer = 0;
		// Empties the bar without setting the fever flag that Update sets when the level decays to
		// 0.
		actualValue = 0;
		Debug.Log ("resetVitaminas bajar_00");
		barra.gameObject.animation.Play("vit_bajar_00");
	}

}
