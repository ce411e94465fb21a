using UnityEngine;

public class TargetMenuPopUp : MonoBehaviour {

	// Use this for initialization

	void Awake()
	{
		// Sends this button's messages to the active UI Root; otherwise target is null.
		GetComponent<UIButtonMessage>().target = GameObject.Find("UI Root");
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
