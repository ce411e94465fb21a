/*
 * Runs the scene's UI root: an iPod panel and a sliding cravings menu, each opened from its own
 * button, with Escape loading the home scene. Each touch handler disables the mother's collider,
 * then closes both panels through hideAll before opening the one requested, so at most one is
 * shown at a time. The apple button toggles the cravings menu using the state saved before that
 * reset. Opening cravings also starts ManagerPensamientoComida and the mother's cravings
 * behaviour; opening the iPod mutes the UI Root audio source, and closing it sets the volume back
 * to 0.5.
 */
using UnityEngine;

public class UIRootScene3 : UIManager {

	public GameObject menuLateral;
	public ManagerPensamientoComida managerPensamiento;
	public GameObject iPod;

	private bool isOpen;

	private int objectSelect;
	private GameObject btniPod;
	private GameObject btnApple;

	private GameObject madre;

	// Use this for initialization
	void Start () {
		this.isOpen = false;
		this.startedScene();
		this.gameObject.GetComponent<AnalyticsTimerItem>().initTimer ();
		this.gameObject.transform.FindChild("Madre/Boca").GetComponent<BoxCollider>().size = new Vector3(500,500,1);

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
		this.gameObject.GetComponent<AnalyticsTimerItem>().endTimer ();
	}

	/// <summary>
	/// Any panel tap first closes both the iPod and cravings, then toggles cravings; wasOpen holds
	/// the state from before hideAll.
	/// </summary>
	private void touchApple(GameObject _btnApple) {

		//Bloqueamos a la madre
		Mom.collider.enabled = false;

		this.btnApple = _btnApple;
		bool wasOpen = this.isOpen;
		this.hideAll ();

		if (this.menuLateral != null) {

			if(wasOpen){
				this.hidePanelAntojos();
			}else{
				this.showPanelAntojos();
			}
		}

	}

	private void hidePanelAntojos(){

		// Does nothing until the apple button has been touched once, because only touchApple sets
		// btnApple.
		if(this.btnApple != null){
			// Local x 1000 is the closed position; showPanelAntojos uses 655 as the open one.
			iTween.MoveTo (this.menuLateral, iTween.Hash("x", 1000, "time", 1, "islocal", true));
			this.isOpen = false;

			this.btnApple.GetComponent<Animation>().Play("h_manzana_fadein");

			this.managerPensamiento.transform.parent.GetComponent<Animator>().Play("nube1_fadeout");

			this.managerPensamiento.hideAntojo();

			//Desbloqueamos las manzanas
			this.btnApple.collider.enabled = true;
		}
	}

	private void showPanelAntojos(){

		if(this.btnApple != null){
			iTween.MoveTo (this.menuLateral, iTween.Hash("x", 655, "time", 1, "islocal", true));
			this.isOpen = true;

			this.btnApple.GetComponent<Animation>().Play("h_manzana_fadeout");

			// showAntojo picks a new random craving each time the panel opens.
			this.managerPensamiento.showAntojo();

			this.managerPensamiento.transform.parent.GetComponent<Animator>().Play("nube3_fadein");

			//Bloqueamos las manzanas
			this.btnApple.collider.enabled = false;

			Mom.GetComponent<ManagerMadre>().activarAntojos();

		}

	}

	private void touchIpod(GameObject _btniPod){

		//Bloqueamos a la madre
		Mom.collider.enabled = false;

		this.btniPod = _btniPod;
		this.hideAll ();

		this.showIpod ();
	}
	
	private void showIpod(){

		if (this.iPod != null && this.btniPod != null) {

			Mom.GetComponent<Animator>().SetInteger("Song", -1);

			this.iPod.SetActive (true);

			// The next and previous colliders are on only while the iPod is shown; hideIpod turns
			// them off again.
			this.iPod.transform.FindChild("btn_next").GetComponent<BoxCollider>().enabled = true;
			this.iPod.transform.FindChild("btn_prev").GetComponent<BoxCollider>().enabled = true;

			this.iPod.GetComponent<Animation>().Play("ipod_aparecer");
			this.btniPod.GetComponent<Animation>().Play("h_ipod_fadeout");

			//Bloqueamos los botones
			this.btniPod.collider.enabled = false;

			// Cortamos musica
			GameObject.Find ("UI Root").GetComponent<AudioSource>().volume = 0;

		}

	}
	
	private void hideIpod(){

		// Like hidePanelAntojos, this is skipped until the iPod button has been touched once.
		if (this.iPod != null && this.btniPod != null) {
			this.iPod.SetActive (false);

			this.iPod.transform.FindChild("btn_next").GetComponent<BoxCollider>().enabled = false;
			this.iPod.transform.FindChild("btn_prev").GetComponent<BoxCollider>().enabled = false;

			this.iPod.GetComponent<Animation>().Play("ipod_desaparecer");
			this.btniPod.GetComponent<Animation>().Play("h_ipod_fadein");

			//Desbloqueamos los botones
			this.btniPod.collider.enabled = true;

			// Turns off the play_on sprite that ManagerMusic.play checks and toggles.
			this.iPod.transform.FindChild ("btn_play").transform.FindChild ("play_on").GetComponent<UI2DSprite> ().enabled = false;

			GameObject.Find ("UI Root").GetComponent<AudioSource>().volume = 0.5f;

		}

	}

	private void touchOvillo(){
    	loadSceneOvillo ();
	}

	/// <summary>
	/// Closes the iPod first, then the cravings menu; both steps are guarded, so calling this
	/// before either button was used changes nothing.
	/// </summary>
	private void hideAll(){
		this.hideIpod ();
		this.hidePanelAntojos ();
	}

}
