/*
 * On start, hides the restore button by deactivating its text and disabling its collider, sprite
 * and click message.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour {
	
	public GameObject text;
	
	void Start () {
		text.SetActive(false);
		GetComponent<BoxCollider>().enabled = false;
		GetComponent<UI2DSprite>().enabled = false;
		GetComponent<UIButtonMessage>().enabled = false;
	}
	

	void Update () {
	
	}
}
