/*
 * Controls the medical care scene's zoom and which tool is active. Each touch method calls
 * desactivarPataditas or activarPataditas, hides the other tools, makes the scale play Appear and
 * calls setStatusCamera, which scales and moves the background and the mother and shows the chosen
 * tool. States are 0 no zoom, 1 ultrasound, 2 gauge, 3 scale and 4 sponge; finishedZoom runs after
 * each 1-second tween and completes the state's setup. Update handles the back key and a one-time
 * tutorial arrow hint.
 */
using UnityEngine;

public class UIRootScene2 : UIManager{

	public int statusCamera;

	public ManagerVitaminas managerVitaminas;
	public ManagerTensiometro managerTensiometro;
	public ManagerEcografo managerEcografo;
	public ManagerEstetoscopio managerEstetoscopio;
	public ManagerBascula managerBascula;
	public ManagerEsponjaScene2 managerEsponja;
	
	private GameObject btnEco;
	private GameObject btnTen;
	private GameObject madre;
	private GameObject bkg;
	public GameObject tensiometro_Valvula;
	private float timerTutorialFlecha;

	public GameObject nextFlecha;
	private int PreviosScene;
	private bool tutorialAvailable;

	public GameObject herramientas;
	public GameObject bascula;

	private UI2DSprite basculasprite;

	private void Awake(){
		statusCamera = 0; 
		bascula = GameObject.Find("m_bascula");
	}

	void Start (){

		Input.multiTouchEnabled = false;
		ajustarPosicionConFlechas();
		startedScene();
		this.gameObject.GetComponent<AnalyticsTimerItem>().initTimer();
		bkg = transform.FindChild("Bkg").gameObject;
		tutorialAvailable = true;
		timerTutorialFlecha = 0;
		
		GameObject Boca = gameObject.transform.FindChild ("Madre/Boca").gameObject;
		BoxCollider bocaCollider= Boca.GetComponent<BoxCollider>();

		// The mouth collider, which the drag items detect by the name Boca, is set to 70 by 70 by
		// 1.
		bocaCollider.size = new Vector3(70, 70 ,1);
	}

	void Update(){
		//if KEYCODE_BACK
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Debug.Log("Se ha pulsado la flecha");
			UIManager.showLodingView();
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
		}

		if (tutorialAvailable) {
			timerTutorialFlecha += Time.deltaTime;
			// The hint plays once, 60 seconds into the scene, whatever the player does.
			if(timerTutorialFlecha > 60){
				tutorialAvailable = false;
				Debug.Log ("Llamando...");
				nextFlecha.GetComponent<Animation>().Play("flecha_resaltar");
			}
		}
	}

	//comprueba el slide que tiene y ajusta la posicion con la posicion
	//relativa al slide correspondente
	public void ajustarPosicionConFlechas(){
		// currentSceneMami 0 centres the tool strip and 1 places it at x -1500, one page width;
		// other values leave it where it is. The slide indicator gets the value plus one, so 1
		// shows slide 2.
		switch(UIManager.currentSceneMami){
		case 0:
			Vector3 center = new Vector3(0, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
			SpringPosition.Begin(herramientas, center, 15);
			UIManager.currentSceneMami = 0;
			break;
		case 1:
			Vector3 left = new Vector3(-1500, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
			SpringPosition.Begin(herramientas, left, 15);
			UIManager.currentSceneMami = 1;
			break;
		}
		int slide = UIManager.currentSceneMami+1;
		Debug.Log ("El Slide es : "+slide);
		GameObject slides = GameObject.Find ("slides");
		slides.SendMessage ("changeSlide", slide);
	}

	void OnDisable(){
		this.gameObject.GetComponent<AnalyticsTimerItem>().endTimer();
	}

	public void setStatusCamera (int newStatusCamera){
		// Asking for the current state does nothing; a new state first disables the valve
		// collider, which finishedZoom turns back on only for state 2.
		if(statusCamera != newStatusCamera){
			Debug.Log ("***zoom new "+newStatusCamera);
			tensiometro_Valvula.GetComponent<BoxCollider>().enabled = false;
			if(newStatusCamera == 0){ // estado sin zoom
				zoomCamera (1.0f, new Vector3(1,0,0));
			}else if(newStatusCamera == 1) {//Zoom Ecografo
				managerEcografo.show();
				zoomCamera (3.0f, new Vector3(262,1300,0));
			}else if(newStatusCamera == 2){//Zoom Tensiometro
				managerTensiometro.show();
				zoomCamera (3.0f, new Vector3(-773,1362,0));
			}else if(newStatusCamera == 3){//Zoom Bascula
				// Going from ultrasound, gauge or sponge to the scale zooms out first;
				// finishedZoom then shows the scale once the tween ends.
				if(statusCamera == 1 || statusCamera == 2 || statusCamera == 4){
					zoomCamera(1.0f, new Vector3(1,0,0));
				}else{
					managerBascula.show();
				}
			}else if(newStatusCamera == 4){//Zoom Esponja
				zoomCamera(3.0f, new Vector3(473,1362,0));
			}
			if(newStatusCamera != 4){//Prevengo un bug que te deja esponja y crema en el menu principal
				managerEsponja.check();
			}
			// Assigned after the branches so state 3 can still read the previous state, while
			// finishedZoom, which runs after the tween, sees the new one.
			statusCamera = newStatusCamera;
		}
	}

	private void zoomCamera (float newSize, Vector3 newPositionBkg){
		// Background and mother scale together over 1 second, and only the background's move has a
		// completion callback. For state 2 both scale to 3 and the background moves to (-773,
		// 1362, 0).
		iTween.ScaleTo( bkg, iTween.Hash( "x",newSize , "y",newSize , "time",1f));
		iTween.ScaleTo( Mom, iTween.Hash( "x",newSize , "y",newSize , "time",1f));
		iTween.MoveTo( bkg, iTween.Hash("time",1f ,"position",newPositionBkg , "islocal",true, "oncomplete", "finishedZoom", "oncompletetarget", gameObject));
	}

	void finishedZoom(){
		if(statusCamera == 2){
			tensiometro_Valvula.GetComponent<BoxCollider>().enabled = true;
		}else if(statusCamera == 3){//Zoom Bascula
			managerBascula.show();
		}else if(statusCamera == 4){
			Mom.GetComponent<Animator>().Play("madre_estrias_destape");
		}
	}

	private void updateSize(float val) {
		Camera.main.orthographicSize = val;
	}

	private void updatePosition(Vector3 val) {
		Camera.main.transform.localPosition = val;
	}

	//-----------METODOS PARA CADA ESTADO-----------

	private void touchTensiometro (GameObject _btnTen){
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		hideAll();
		bascula.GetComponent<Animator>().Play("Appear");
		// Touching the same tool again returns to state 0, so each tool button toggles its zoom.
		if(statusCamera != 2){
			setStatusCamera (2); //zoom tensiometro
		}else{
			Debug.Log("****touchTensiometro");
			setStatusCamera (0); //no zoom
		}
	}
	
	private void touchEcografo (GameObject _btnEco){
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		hideAll();
		bascula.GetComponent<Animator>().Play("Appear");
		if(statusCamera != 1){
			setStatusCamera (1); // zoom ecografo
		}else{
			Debug.Log("****touchEcografo");
			setStatusCamera (0); //no zoom
		}
	}

	public void touchVitamina(){
		// Unlike the other touch methods, this one calls activarPataditas and skips hideAll,
		// hiding the other tools one by one so the vitamin bar stays visible.
		Mom.GetComponent<ManagerMadre>().activarPataditas();
		bascula.GetComponent<Animator>().Play("Appear");
		destroyBolasTensiometro();
		managerTensiometro.hide ();
		managerEcografo.hide ();
		managerBascula.hide ();
		Debug.Log("****touchVitamina");
		setStatusCamera (0); //no zoom
	}

	public void touchTermometro(){
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		hideAll();
		bascula.GetComponent<Animator>().Play("Appear");
		Debug.Log("****touchTermometro");
		setStatusCamera (0); //no zoom
	}
	
	public void touchEstetoscopio (GameObject este){
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		hideAll();
		bascula.GetComponent<Animator>().Play("Appear");
		Debug.Log("****touchEstetoscopio");
		setStatusCamera (0); //no zoom
	}

	public void touchEsponjaCrema (GameObject este){
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		hideAll();
		bascula.GetComponent<Animator>().Play("Appear");
		if(statusCamera != 4){
			setStatusCamera (4); //zoom esponja
		}else{
			Debug.Log("*** AQUI "+statusCamera);
			setStatusCamera (0); // no zoom
		}
	}

	public void touchBascula (GameObject este){
		// Unlike the other tool touches, this one leaves the kicks and the scale's Appear
		// animation as they are.
		hideAll();
		
		if(statusCamera != 3){
			setStatusCamera (3);
		}else{
			Debug.Log("****touchBascula");
			setStatusCamera (0);
		}
	}

	public void hideAll(){
		destroyBolasTensiometro();
		managerVitaminas.hide ();
		managerTensiometro.hide ();
		managerEcografo.hide ();
		managerBascula.hide ();
	}

	/// <summary>
	/// Receives the page number that UIScrollDragPageable sends after each drag; the empty body
	/// only gives that message a receiver.
	/// </summary>
	private void getCurrentPage(int currentPage){

	}

	private void destroyBolasTensiometro(){
		// Called from hideAll and touchVitamina, so leaving the gauge view also clears these
		// tagged objects.
		GameObject[] balls = GameObject.FindGameObjectsWithTag ("bola_tension");
		foreach(GameObject ball in balls){
			Destroy(ball);
		}
	}

	public void startDropScroll(){
		// Sent by UIScrollDragPageable when a drag starts on any item but m_esponja; it only
		// resets things when a zoom is active.
		if (statusCamera != 0) {
			bascula.GetComponent<Animator> ().Play("Appear");
			Mom.GetComponent<ManagerMadre> ().activarPataditas ();
			hideAll();
			setStatusCamera(0);
		}
	}
}
