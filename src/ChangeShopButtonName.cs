using UnityEngine;

public class ChangeShopButtonName : MonoBehaviour {
	public GameObject boton;
	// Use this for initialization
	void Awake () {
		// Adds the loaded scene index to the name; e.g. scene 2 gives "BtnShop2".
		boton.name = "BtnShop"+Application.loadedLevel;
		Debug.Log ("+++++++++++++++++++++++++++++++ Nombre del Boton" + boton.name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
