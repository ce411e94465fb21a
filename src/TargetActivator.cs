using UnityEngine;

public class TargetActivator : MonoBehaviour {

	// Use this for initialization

	void Awake()
	{
		   // Needs PopUpMenuPrin here; activador is null unless activador_menu_popup is active.
		   GetComponent<PopUpMenuPrin>().activador = GameObject.Find("activador_menu_popup");

	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
