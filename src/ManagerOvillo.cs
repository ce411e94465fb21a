/*
 * Runs a knitting mini-game. Horizontal drags on this object play the hands animation and advance
 * the garment's "tejer_" plus garment-name animation at a speed set by drag size, and Update
 * freezes both once no drag has arrived for 0.2 seconds. Stop finishes a garment, records it with
 * its colour through Singleton and closes the drawer. finishAnimation runs alternately on drawer
 * exit and entry: it either parents the garment into the drawer or destroys it and hands selection
 * back to UIRootScene3b. UIRootScene3b swaps in new garments through Reset and the prenda field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerOvillo : MonoBehaviour {

	public GameObject prenda;
	public Animation manos;
	public float velocidadPuntada;
	public GameObject particulaBrillo;
	public string clipsRandom;
	public GameObject cajon;
	public List<BoxCollider> botones = new List<BoxCollider>();
	public GameObject tutorial;

	private Vector2 delta;
	private Vector2 lastPos;
	private Animation thisAnimation;
	private float timer;
	private bool isTouching;

	/// <summary>
	/// Starts true so the first finishAnimation call positions the garment; each call flips it.
	/// </summary>
	private bool isExitCajon;
	private GameObject UIRoot;
	private GameObject auxPrenda;
	private AudioSource AS;

	// Use this for initialization

	void Awake () {
		// Overrides any inspector value, so a horizontal drag delta of 50 pixels or more gives
		// full animation speed.
		this.velocidadPuntada = 50.0f;
		this.isExitCajon = true;
		this.AS = this.GetComponent<AudioSource> ();
		this.UIRoot = GameObject.Find ("UI Root").gameObject;
	}
	
	// Use this for initialization
	void Start () {
		this.isTouching = false;
		this.thisAnimation = prenda.GetComponent<Animation> ();
		this.delta = Vector2.zero;
		this.timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if (this.isTouching) {
			this.timer += Time.deltaTime;

			// Every OnPress and OnDrag sets the timer to zero, so this runs only after 0.2 seconds
			// of pressing without movement.
			if (this.timer >= 0.2f) {
				this.manos.enabled = false;
				if(this.thisAnimation != null){
					this.thisAnimation["tejer_"+this.prenda.transform.name].speed = 0;
					this.particulaBrillo.SetActive(false);
				}
			}

		}
	
	}

	void OnPress(bool press){
		// Fetched again on each press because UIRootScene3b can replace prenda between presses.
		this.thisAnimation = prenda.GetComponent<Animation> ();
		Debug.Log (this.thisAnimation.transform.name);
		if(press){
			this.isTouching = true;
			this.manos.enabled = true;

		}else{
			this.isTouching = false;
			this.manos.enabled = false;
			this.particulaBrillo.SetActive(false);
			this.thisAnimation["tejer_"+this.prenda.transform.name].speed = 0;
		}

		this.timer = 0.0f;
	}

	void OnDrag () {
		this.timer = 0.0f;
		this.lastPos = this.delta;
		this.delta = UICamera.currentTouch.delta;

		// Only drags that move more horizontally than vertically do any knitting.
		if (Mathf.Abs (this.delta.x) > Mathf.Abs (this.delta.y)) {

			if(Mathf.Abs(this.lastPos.x) >= Mathf.Abs(this.delta.x) + 10 || Mathf.Abs(this.lastPos.x) <= Mathf.Abs(this.delta.x) + 10){
				Destroy(this.tutorial);

				this.manos.enabled = true;
				this.manos.Play ("tejer");
				this.thisAnimation.Play ("tejer_" + this.prenda.transform.name);
				// Speed is the absolute delta.x divided by 50 and clamped to 0..1 by Lerp: a
				// 25-pixel horizontal delta gives 0.5, and 80 pixels gives 1.
				this.thisAnimation ["tejer_"+this.prenda.transform.name].speed = Mathf.Lerp (0.0f, 1.0f, Mathf.Abs (this.delta.x) / this.velocidadPuntada);
				this.particulaBrillo.SetActive (true);

				// A new clip starts only after the previous one has finished, so the sound does
				// not restart on every drag event.
				if (!this.AS.isPlaying) {
					this.playSound (this.clipsRandom);
				}
			}

		}

	}

	public void Reset(){
		Destroy (this.prenda);
		this.gameObject.GetComponent<BoxCollider> ().enabled = true;
	}

	public IEnumerator Stop(){


		UIRootScene3b uiRoot3b = this.UIRoot.GetComponent<UIRootScene3b>();

		this.auxPrenda = this.prenda;
		
		this.thisAnimation.enabled = false;
		Debug.Log ("Entra en la courutina");

		uiRoot3b.isWearSelectable = false;
		this.manos.enabled = false;
		this.particulaBrillo.SetActive (false);
		this.gameObject.GetComponent<BoxCollider> ().enabled = false;

		// Input and effects are already off at this point; the drawer animation starts two seconds
		// later.
		yield return new WaitForSeconds (2);

		this.cajon.animation.Play ("cajon_entra");
		Invoke ("guardoCajon", 1);

		string prendaCreada = this.prenda.name;

		// A garment object named "pantalon" is stored under the name "leggins".
		if (prendaCreada == "pantalon") {
			prendaCreada = "leggins";	
		}

		Singleton.GetInstance ().insertWear (prendaCreada, GameObject.Find ("UI Root").GetComponent<UIRootScene3b> ().getActualColor ());

		yield return new WaitForSeconds (2);
	}

	public void positionPrenda(){
		this.prenda.transform.parent = this.cajon.transform;
		iTween.ScaleTo(this.prenda, new Vector3(0.7f,0.7f,0.7f), 0.5f);
	}

	private void instanciatePopUp(){

		GameObject parent = GameObject.Find ("UI Root");
		
		GameObject popUp = Resources.Load("popUpOvillo") as GameObject;
		// Lo metemos dentro del padre
		popUp = NGUITools.AddChild (parent, popUp);
		
		popUp.SendMessage("setText",LocalizationManager.getInstance().GetText("clothes_maked"));
		popUp.name = "popUpOvillo";
	}

	public void closePopUp(){
		this.Invoke ("guardoCajon", 1);
	}

	public void guardoCajon(){
		this.cajon.animation.Play ("cajon_sale");
		this.Invoke ("activateButtons", 1);
	}

	private void activateButtons(){
		foreach (BoxCollider botonCaja in this.botones) {
			botonCaja.enabled = true;		
		}
	}

	public void finishAnimation(){

		// On alternate calls the garment is destroyed and selectWear gets the saved reference,
		// which builds a new garment from the prefab of the same name. isWearSelectable must be
		// set true first, otherwise selectWear does nothing.
		if (!this.isExitCajon) {
			Destroy(this.prenda);
			UIRootScene3b uiRootCache = this.UIRoot.GetComponent<UIRootScene3b>();
			uiRootCache.isWearSelectable = true;
			this.UIRoot.GetComponent<UIRootScene3b>().selectWear(this.auxPrenda);
		} else {
			this.positionPrenda();
		}

		this.isExitCajon = !this.isExitCajon;
	}

	private void playSound(string path){

		// A path in the form prefix;a,b loads prefix+a and prefix+b and plays one of them at
		// random. For example, "Sounds/;x,y" loads Sounds/x and Sounds/y.
		if (path.Contains (";")) {
			string items = path.Split (';') [1];

			path = path.Split (';') [0];
			
			int numClips = items.Split (',').Length;
			AudioClip[] listClips = new AudioClip[numClips];
			
			for (int i=0; i<numClips; i++) {
				listClips [i] = Resources.Load (path + items.Split (',') [i]) as AudioClip;
			}
			
			if (listClips.Length > 0) {
				int rndClip = Random.Range (0, listClips.Length);
				
				
				this.AS.clip = listClips [rndClip];
				this.AS.Play ();
				
				
			}

			
		}else {
			
			// Without a semicolon the whole string is one resource path, and nothing plays if that
			// clip does not load.
			AudioClip audioclip = Resources.Load (path) as AudioClip;
			
			if(audioclip != null){
				this.AS.clip = audioclip;
				this.AS.Play ();
			}
		}


	}

}
