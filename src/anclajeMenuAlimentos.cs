/*
 * After 0.1 s, stops this object's own anchoring and makes menuAlimentos anchor to it.
 */
using UnityEngine;

public class anclajeMenuAlimentos : MonoBehaviour {

	public GameObject menuAlimentos;
	void Start () {
		Invoke("Execute",0.1f);
	}
	
	private void Execute(){
		gameObject.GetComponent<UIAnchor>().enabled = false;
		menuAlimentos.GetComponent<UIAnchor>().container = gameObject;
	}
}
