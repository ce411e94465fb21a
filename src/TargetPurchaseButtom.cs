using UnityEngine;

public class TargetPurchaseButtom : MonoBehaviour {

	// Use this for initialization

	void Awake()
	{
		// Routes this button's messages to the active purchaseBtn; otherwise target is null.
		GetComponent<UIButtonMessage>().target = GameObject.Find("purchaseBtn");
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
