/*
 * Picks a random child of this object as the current craving and plays its appear or disappear
 * animation. showAntojo picks again on every call, and getNumAntojo returns the index picked last.
 */
using UnityEngine;

public class ManagerPensamientoComida : MonoBehaviour {

	private int numAntojos;
	private int antojoSelected;
	private Animation antojo;

	// Use this for initialization
	void Awake () {
	}
	
	public void showAntojo () {

		this.getAntojo ();

		if (antojo != null) {
			this.gameObject.transform.parent.gameObject.SetActive(true);
			this.antojo.gameObject.SetActive(true);

			Debug.Log(this.antojo.gameObject.name);
			this.antojo.Play ("antojo_aparecer");
		}
	}

	public void hideAntojo(){
		if (antojo != null) {
			this.gameObject.transform.parent.gameObject.SetActive(true);
			this.antojo.gameObject.SetActive(false);
			this.antojo.Play ("antojo_desaparecer");
		}
	}

	public int getNumAntojo(){
		return antojoSelected;
	}

	public void getAntojo(){
		this.numAntojos = this.transform.childCount;

		Debug.Log (this.numAntojos);

		// The integer overload of Random.Range excludes the upper bound, so the index falls in
		// 0..childCount-1.
		this.antojoSelected = Random.Range (0, this.numAntojos);

		Debug.Log (this.antojoSelected);

		this.antojo = this.transform.GetChild (this.antojoSelected).GetComponent<Animation> ();
	}

}
