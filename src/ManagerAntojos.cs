/*
 * Lets a craving item be dragged from a scroll view onto the mother's mouth. Drag start reads the
 * item's number from its name and freezes the scroll view. On release over the mouth, when the
 * mother is in neither accept animation, the item is accepted if its number is one above
 * managerPensamiento's current craving, which then moves to the next craving; otherwise a refusal
 * plays.
 */
using UnityEngine;

public class ManagerAntojos : UIDragDropItem {

	public ManagerPensamientoComida managerPensamiento;
	private GameObject realParent;
	private Animator animatorMadre;

	private bool isTouching;
	private int numAntojoTouched;

	private GameObject madre;
	/// <summary>
	/// Static, so every craving item shares it and the two accept animations alternate across all
	/// of them.
	/// </summary>
	static int randomValue;

	private void Awake(){
		realParent = this.transform.parent.gameObject;
		randomValue = 0;
	}

	void OnEnable () {

	}

	protected override void OnDragDropStart ()
	{
		// The number comes from the first two characters with underscores removed: "3_x" gives 3
		// and "12x" gives 12.
		string numAntojo = transform.name.Substring(0,2);
		numAntojo = numAntojo.Replace("_", string.Empty);
		numAntojoTouched = int.Parse(numAntojo);
		mTrans = this.transform;
		// The grandparent must carry a UIScrollView; it stays disabled until release so the drag
		// does not scroll it.
		realParent = mTrans.parent.parent.gameObject;
		realParent.GetComponent<UIScrollView>().enabled = false;
		base.OnDragDropStart();
		this.transform.localPosition  = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 100, this.transform.localPosition.z);
		mTrans.collider.enabled = true;
	}

	protected override void OnDragDropRelease(GameObject surface){
		realParent.GetComponent<UIScrollView>().enabled = true;
		Animator madre = GameObject.Find("Madre").GetComponent<Animator>();
		if(isTouching){
			if(!madre.GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas")){
				if(!madre.GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas_02")){
					if(numAntojoTouched == managerPensamiento.getNumAntojo()+1){
						managerPensamiento.hideAntojo();
						managerPensamiento.showAntojo();
						if(randomValue == 0){
							GameObject.Find("Madre").GetComponent<Animator>().Play("acepta_vitaminas");
						}else{
							GameObject.Find("Madre").GetComponent<Animator>().Play("acepta_vitaminas_02");
						}
						randomValue ++;
						randomValue %=2;
					}else{
						GameObject.Find("Madre").GetComponent<Animator>().Play("rechaza_vitaminas2");
					}
					isTouching = false;
				}
			}
		}
		base.OnDragDropRelease(surface);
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
}
