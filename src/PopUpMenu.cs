/*
 * Slides the child named popUp to local y 150 on Start, and when touchCancel runs, slides it back
 * to its starting y and destroys the whole object once that tween completes.
 */
using UnityEngine;

public class PopUpMenu : MonoBehaviour {

	private float positionInitial;
	private float positionFinish;
	private GameObject popUp;


	// Use this for initialization
	void Awake () {
		positionFinish = 150f;

		popUp = this.gameObject.transform.FindChild ("popUp").gameObject;
		// Remembered so touchCancel can return the panel to where it was placed.
		positionInitial = popUp.transform.localPosition.y;
	}

	void Start() {
		entrar ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void entrar() {
		iTween.MoveTo(popUp, iTween.Hash("y", positionFinish, "time", 0.7f, "islocal", true, "easetype", "easeOutBack"));
	}

	protected virtual void touchCancel(){
		iTween.MoveTo(popUp, iTween.Hash("y", positionInitial, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "destroyObject", "oncompletetarget", this.gameObject));
	}

	protected virtual void destroyObject(){


		Debug.Log ("EL OBJETO DESTRUIDO ES :"+this.gameObject.name);

		Destroy(this.gameObject);
	}
}
