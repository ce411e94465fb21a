/*
 * Controls the knitting scene's UI. Choosing a yarn ball sets the current colour and its name;
 * choosing a garment creates its prefab under Panel and hands it to ManagerOvillo. Both choices
 * are ignored while isWearSelectable is false, which ManagerOvillo.Stop sets and finishAnimation
 * clears. The colour is applied to the garment's "base" texture, the selected garment button and
 * the thread sprite, and getActualColor supplies the colour name stored with a finished garment.
 */
using UnityEngine;

public class UIRootScene3b  : UIManager{

	private GameObject[] buttons;
	private GameObject[] prendasBtn;
	public UI2DSprite hebra;
	public GameObject Panel;
	public GameObject lanas;
	public GameObject mostrador_prendas;
	public ManagerOvillo managerOvillo;
	public GameObject selectedPrenda;
	private GameObject myWear;
	public bool isWearSelectable = true;
	private GameObject manos;
	private Color color;
	private string actualColor;

	void Start () {
		this.gameObject.GetComponent<AnalyticsTimerItem> ().initTimer ();
		this.startedScene();

		myWear = this.managerOvillo.prenda;
		// Starts with yellow, paired with the name "amarillo"; managerOvillo.prenda must already
		// be set, since its "base" child is coloured here.
		this.color = new Color(1,0.922f,0.016f, 1);
		myWear.transform.FindChild("base").GetComponent<UITexture>().color = color;
		this.actualColor = "amarillo";

		this.manos = this.gameObject.transform.FindChild ("Manos").gameObject;
	}

	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Se ha pulsado la flecha");
			
			UIManager.showLodingView();
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
		}
	}
	
	void OnDisable () {
		this.gameObject.GetComponent<AnalyticsTimerItem> ().endTimer ();
	}

	private void selectOvillo(GameObject ovillo){

		if (this.isWearSelectable) {
			//Desactivamos todas las lanas del panel
			unselectAll ();

			//Activamos la seleccionada
			ovillo.GetComponentInChildren<ActivatePressed> ().Selected (true);
			// The colour name is the parent's name without its first eight characters, so parent
			// names need at least eight characters.
			this.actualColor = ovillo.transform.parent.name.Substring(8);
			UI2DSprite ovilloColor = ovillo.GetComponent<UI2DSprite> ();
			this.color = ovilloColor.color;
			this.hebra.color = this.color;
			if (this.myWear != null) {
				this.myWear.transform.FindChild ("base").GetComponent<UITexture> ().color = this.color;
			}
			this.selectedPrenda.GetComponent<UI2DSprite> ().color = color;
			this.showParticulas ();
		}
	}


	public void selectWear(GameObject Wear){

		if (this.isWearSelectable) {

			if (Wear.GetComponent<UI2DSprite> () != null) {
				this.selectedPrenda.GetComponent<UI2DSprite> ().color = new Color (255, 255, 255);
				this.selectedPrenda = Wear;
			}
			
			// The prefab is loaded by the button's object name, so each garment button must share
			// its name with a Resources prefab.
			this.myWear = Instantiate (Resources.Load (Wear.name)) as GameObject;
			
			// The prefab's local position is read before the parent changes and applied again
			// after, so the garment keeps its prefab offset under Panel.
			Vector3 prefabPosition = myWear.transform.localPosition;
			//Le añadimos la ropa al niño
			myWear.transform.parent = this.Panel.transform;
			myWear.transform.localScale = Vector3.one;
			myWear.name = Wear.name;
			
			myWear.transform.localPosition = prefabPosition;
			myWear.transform.localRotation = Quaternion.identity;
			
			myWear.transform.FindChild("base").GetComponent<UITexture>().color = this.color;
			this.selectedPrenda.GetComponent<UI2DSprite>().color = this.color;
			
			UITexture[] myUITextures = myWear.GetComponentsInChildren<UITexture>();
			
			foreach(UITexture i in myUITextures){
			}


			// Reset destroys the previous garment before the new one is assigned to prenda.
			this.managerOvillo.Reset ();
			this.managerOvillo.prenda= this.myWear;
			this.showParticulas ();
		}
	}

	private void showParticulas(){
		
		GameObject particulas = Instantiate (Resources.Load ("destello_scntejer")) as GameObject;
		particulas.transform.parent = this.manos.transform;
		particulas.transform.localScale = Vector3.one;
		particulas.transform.localPosition = new Vector3(37,560,0);
		// Each sparkle instance removes itself after two seconds.
		Destroy (particulas, 2f);
		
	}

	public void unselectAll(){
		foreach (ActivatePressed lana in this.lanas.GetComponentsInChildren<ActivatePressed>()) {
			if(lana != null){ 
				lana.Selected(false);
			}
		}
	}

	private void getCurrentPage(){



	}

	public string getActualColor(){
		return this.actualColor;
	}



}
