/*
 * Drives a three-page care scene in which the room, lunch and bath zones sit 1620 units apart and
 * slide horizontally so that the page in currentSceneCunitaBaby is at x = 0, with the herramientas
 * strip following. checkScenePosition places everything instantly from Start, while
 * ajustarPosicionConFlechas, goToScene and getCurrentPage animate with iTween and keep
 * currentScrollPage and lastScrollPage in step. Page changes also reset scene state through the
 * babies and diapers collected in Start, such as closing open diapers or toggling bib and chair. A
 * lamp toggle darkens the scene, reparents the babies into the crib and swaps which gestures
 * respond. An analytics timer runs from Start until the component is disabled.
 */
using UnityEngine;

public class UIRootScene4 : UIManager {

	enum zoneType {RoomZone,BathZone,LunchZone}

	
	public UIManager uiManager;
	public GameObject menuCuidados;
	
	public GameObject bathZone;
	public GameObject lunchZone;
	public GameObject roomZone;
	public GameObject herramientas;
	/// <summary>
	/// Guards changeToBathBackground and changeToRoomBackground, so asking for the zone already
	/// shown does nothing but reset the toy depths.
	/// </summary>
	private zoneType currentZone;
	public GameObject[] juguetes;
	private Vector3[] positionsRoom;
	private Vector3 secondPosition;
	private Vector3 firstPosition;
	/// <summary>
	/// Page 1 centres roomZone, 2 lunchZone, 3 bathZone; lastScrollPage records the page whose move
	/// was already started, so getCurrentPage does not replay it.
	/// </summary>
	public int currentScrollPage = 1;
	int lastScrollPage = 1;
	
	private GameObject flechaDer;
	private GameObject flechaIzq;
	
	private AnalyticsTimerItem analyticsTI;
	
	/*******
	 * LAMPARITA
	 * *************/
	public bool isDark = false;
	public GameObject oscuridad;
	
	/********
	 * MECER 
	 * ************/
	public GameObject colliderMecer;
	
	/// <summary>
	/// Chooses which side roomZone slides to when the bath is shown: -1600 while true, 1620
	/// otherwise.
	/// </summary>
	private bool isRoomLeftBath;
	
	Vector3 startPosScroll = Vector3.zero;
	
	public bool showTutorial = true;
	public bool cancelTutorial = true;
	
	/// <summary>
	/// Filled by tag in Start; the loops skip null entries because destroyed Unity objects compare
	/// equal to null.
	/// </summary>
	private GameObject[] bebes;      
	private GameObject[] panales;
	
	public delegate void ChangeZoneDelegate();
	
	private void Awake () {
		Debug.Log("La Escenita Baby es :" + currentSceneCunitaBaby);
		
		uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();				
		isRoomLeftBath = true;
		isDark = false;
		currentZone = zoneType.RoomZone;
		
		analyticsTI = gameObject.GetComponent<AnalyticsTimerItem>();
	}

	void Start(){
		
		// The limits must be set before initTimer starts the timer; OnDisable ends it.
		analyticsTI.timeLimits = new int[]{25};
		analyticsTI.initTimer("Bebe_DressUp");
		startedScene();
		uiManager.animateNinos();
		// Must be filled before checkScenePosition runs, because that method calls
		// setValueBaberoAndSilla, which iterates bebes.
		bebes = GameObject.FindGameObjectsWithTag("nino_negro");
		panales = GameObject.FindGameObjectsWithTag("panal");

		Debug.Log("**** SIZE: " + bebes.Length + " "+ panales.Length);
		checkScenePosition();
	}
	
	/// <summary>
	/// Animated counterpart of checkScenePosition, for example for page 2 roomZone moves to -1620,
	/// lunchZone to 0 and bathZone to 1620 over one second; any value other than 1, 2 or 3 moves
	/// nothing but still sends changeSlide.
	/// </summary>
	public void  ajustarPosicionConFlechas (){
		switch(currentSceneCunitaBaby){
			case 1:
				setValueBaberoAndSilla (true);
				// herramientas targets are -518, -2038 and -3560 for pages 1 to 3, reached by a
				// spring of strength 15 rather than a tween.
				Vector3 endpostHerramientas = new Vector3 (-518.0f, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
				iTween.MoveTo(roomZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				iTween.MoveTo(lunchZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
				iTween.MoveTo(bathZone, iTween.Hash("x", 3240, "time", 1, "islocal", true));
				SpringPosition.Begin(herramientas,endpostHerramientas,15.0f);
				currentScrollPage = 1;
				lastScrollPage = currentScrollPage;
				break;
			case 2:
				setValueBaberoAndSilla (false);
				endpostHerramientas = new Vector3 (-2038.0f, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
				iTween.MoveTo(roomZone, iTween.Hash("x", -1620, "time", 1, "islocal", true));
				iTween.MoveTo(lunchZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				iTween.MoveTo(bathZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
				SpringPosition.Begin(herramientas,endpostHerramientas,15.0f);
				currentScrollPage = 2;
				lastScrollPage = currentScrollPage;
				break;
			case 3:
				endpostHerramientas = new Vector3 (-3560.0f, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
				setValueBaberoAndSilla (false);
				iTween.MoveTo(roomZone, iTween.Hash("x", -3240, "time", 1, "islocal", true));
				iTween.MoveTo(lunchZone, iTween.Hash("x", -1620, "time", 1, "islocal", true));
				iTween.MoveTo(bathZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				SpringPosition.Begin(herramientas,endpostHerramientas,15.0f);
				currentScrollPage = 3;
				lastScrollPage = currentScrollPage;
				break;
		}
		// Keeps the slide indicator in step with the page just chosen.
		GameObject slides = GameObject.Find ("slides");
		slides.SendMessage("changeSlide",currentScrollPage);
	}
	
	
	/// <summary>
	/// Same layout as ajustarPosicionConFlechas but set directly, so the scene opens on the right
	/// page without animation.
	/// </summary>
	public void  checkScenePosition (){
		switch(currentSceneCunitaBaby){
			case 1:
				lunchZone.transform.localPosition = new Vector3(1620.0f, 0.0f, 0.0f);
				roomZone.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				bathZone.transform.localPosition = new Vector3(3240.0f,0.0f,0.0f);
				herramientas.transform.localPosition = new Vector3(-518.0f, 492.0f, 0.0f);
				currentScrollPage = 1;
				lastScrollPage = currentScrollPage;
				break;
			case 2:
				setValueBaberoAndSilla (false);
				lunchZone.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				roomZone.transform.localPosition = new Vector3(-1620.0f,0.0f,0.0f);
				bathZone.transform.localPosition = new Vector3(1620.0f,0.0f,0.0f);
				herramientas.transform.localPosition = new Vector3(-2038.0f, 492.0f, 0.0f);
				currentScrollPage = 2;
				lastScrollPage = currentScrollPage;
				break;
			case 3:
				setValueBaberoAndSilla (false);
				lunchZone.transform.localPosition = new Vector3(-1620.0f, 0.0f, 0.0f);
				roomZone.transform.localPosition = new Vector3(-3240.0f,0.0f,0.0f);
				bathZone.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				herramientas.transform.localPosition = new Vector3(-3560.0f, 492.0f, 0.0f);
				currentScrollPage = 3;
				lastScrollPage = currentScrollPage;
				// Only the bath page moves this anchor, and it sets a world position, not a local
				// one.
				GameObject anclaje = GameObject.Find("anclanjeAlimentos");
				Debug.Log("EL ANCLAJE ES : " + anclaje);
				Debug.Log("ENTRA A CAMBIAR EL ANCLAJE");
				anclaje.transform.position = new Vector3(73.0f,1151.0f,0);
				Debug.Log("LA NUEVA POSICION ES :" + anclaje.transform.localPosition);
				break;
		}
		GameObject slides = GameObject.Find ("slides");
		slides.SendMessage("changeSlide",currentScrollPage);
	}

	private void destroyGlobos(){
		GameObject go = GameObject.Find("globos");
		if(go != null){
            Destroy(go);
        }
	}

    /// <summary>
    /// Escape also reports the Android back button, so pressing back shows the loading view and
    /// returns to the home scene.
    /// </summary>
    void Update () { 
    	if(Input.GetKeyDown(KeyCode.Escape)){
    		Debug.Log("Se ha pulsado la flecha");
			UIManager.showLodingView();
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
        }
    }

	void OnDisable() 
	{
		analyticsTI.endTimer();
	}
	
	void btnNextPressed(){
		goNextScene();
	}
	
	void btnPrevPressed(){
		goPrevScene();
	}
	
   /// <summary>
   /// Toys drop to depth 5 first; 0.1 s later they return to 10 and roomZone is deactivated, while
   /// the one-second tween is still running.
   /// </summary>
   private void changeToBathBackground(){
		moveJuguetesBackInZ();
		if(currentZone != zoneType.BathZone){
			if(isRoomLeftBath){
				iTween.MoveTo(bathZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				iTween.MoveTo(roomZone, iTween.Hash("x", -1600, "time", 1, "islocal", true));
			}
			else{
				iTween.MoveTo(bathZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				iTween.MoveTo(roomZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
			}
			bathZone.SetActive(true);
			Invoke("disableRoom",0.1f);
			Invoke("moveJuguetesForwardInZ",0.1f);
			currentZone = zoneType.BathZone;
		}
	}
	
	/// <summary>
	/// Mirror of changeToBathBackground; the bath goes to 1620 on page 1 and to -1624 on any other
	/// page.
	/// </summary>
	private void changeToRoomBackground(){
		moveJuguetesBackInZ();
		if(currentZone != zoneType.RoomZone){
			if(currentScrollPage == 1){
				iTween.MoveTo(roomZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				iTween.MoveTo(bathZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
			}
			else{
				iTween.MoveTo(roomZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
				iTween.MoveTo(bathZone, iTween.Hash("x", -1624, "time", 1, "islocal", true));
			}
			roomZone.SetActive(true);
			Invoke("disableBath",0.1f);
			Invoke("moveJuguetesForwardInZ",0.1f);
			currentZone = zoneType.RoomZone;
		}
	}
	
	private void disableBath(){
		bathZone.SetActive(false);
	}
	
	private void disableRoom(){
		roomZone.SetActive(false);
	}
	 
	/// <summary>
	/// The argument is replaced by currentSceneCunitaBaby before use, so the page compared always
	/// comes from that value.
	/// </summary>
	void getCurrentPage(int currentPage){
		
		currentPage = currentSceneCunitaBaby;
		
		if(currentScrollPage != currentPage ){
			currentScrollPage = currentPage;
			
			switch(currentScrollPage){
				case 1:
					// The lastScrollPage check stops a repeated page from restarting the zone
					// moves and the state resets.
					if(lastScrollPage != currentScrollPage ){
						checkManchasPantalla ();
						setValueBaberoAndSilla(true);
						iTween.MoveTo(roomZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
						iTween.MoveTo(lunchZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
						iTween.MoveTo(bathZone, iTween.Hash("x", 3240, "time", 1, "islocal", true));
						lastScrollPage = currentScrollPage;
					}
				break;
				
				case 2:
					if(lastScrollPage != currentScrollPage ){
						checkPanalBabes ();
						setValueBaberoAndSilla(false);
						//desde 3 hasta 2
						if(lastScrollPage == 3){
							// Coming from page 3 the room jumps instantly instead of sliding
							// across the visible area.
							iTween.MoveTo(roomZone, iTween.Hash("x", -1620, "time", 0, "islocal", true));
						}else{
							iTween.MoveTo(roomZone, iTween.Hash("x", -1620, "time", 1, "islocal", true));
						}
						iTween.MoveTo(lunchZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
						iTween.MoveTo(bathZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
						
						lastScrollPage = currentScrollPage;
					}
				break;
				
				case 3:
					if(lastScrollPage != currentScrollPage ){
						checkManchasPantalla ();
						checkPanalBabes ();
						setValueBaberoAndSilla(false);
						
						if(lastScrollPage == 2){
							// Coming from page 2 the room is placed at once rather than animated.
							iTween.MoveTo(roomZone, iTween.Hash("x", 1620, "time", 0, "islocal", true));
						}else{
							iTween.MoveTo(roomZone, iTween.Hash("x", 1620, "time", 1, "islocal", true));
						}
						iTween.MoveTo(lunchZone, iTween.Hash("x", -1620, "time", 1, "islocal", true));
						iTween.MoveTo(bathZone, iTween.Hash("x", 0, "time", 1, "islocal", true));
						
						lastScrollPage = currentScrollPage;
					}
				break;
			}
		}
		
	}
	
	private void moveJuguetesForwardInZ(){
		changeJuguetesZ(10);
	}
	
	private void moveJuguetesBackInZ(){
		changeJuguetesZ(5);
	}
	
	/// <summary>
	/// Sets the UIPanel depth of every toy that has one; toys without a UIPanel are left unchanged.
	/// </summary>
	private void changeJuguetesZ(int newDepth){
		foreach(GameObject g in juguetes){
			UIPanel juguetePanel = g.GetComponent(typeof(UIPanel)) as UIPanel;
			if( juguetePanel != null){
				juguetePanel.depth = newDepth;
			}
		}
	}

	/********
	*REVISAR LOS PANALES
	*
	***********/
	public void checkPanalBabes(){
		// Closes each open diaper, clears its open flag and plays its "Cerrar" animation; diapers
		// already closed are not touched.
		foreach(GameObject p in  panales){
			if( p != null){
				ManagerPanal managerPanal = p.GetComponent(typeof(ManagerPanal)) as ManagerPanal;
				if( managerPanal.isPanalOpen){
					managerPanal.SetIsPanalOpen(false);
					p.GetComponent<Animator>().Play("Cerrar");
				}
			}
		}
	}

	/// <summary>
	/// Calls startHerramientaPanal on every diaper that still exists.
	/// </summary>
	public void dragHerramientaPanal(){
		foreach(GameObject p in panales){
			if(p != null){
				ManagerPanal managerPanal = p.GetComponent(typeof(ManagerPanal)) as ManagerPanal;
				managerPanal.startHerramientaPanal();
			}
		}
	}

	private void checkManchasPantalla(){
		// Plays the lunch zone's legacy animation clip that removes the screen stains.
		lunchZone.animation.Play("eliminarManchasPantalla");
	}


	public void showManchasPantalla(){
		Debug.Log("***showManchasPantalla");
		lunchZone.animation.Play("mostrarManchasPantallas");
	}

	/// <summary>
	/// Forwards the flag to every remaining baby; it is true only on page 1.
	/// </summary>
	private void setValueBaberoAndSilla(bool active){
		foreach(GameObject g in bebes){
			if(g != null){
				ManagerBebe manager = (ManagerBebe)g.GetComponent(typeof(ManagerBebe));
				manager.setValueBaberoAndSilla(active);
			}
		}
	}

	/// <summary>
	/// Each call flips isDark, so two touches restore the lit state.
	/// </summary>
	private void touchLampara(){
		Debug.Log("***touchLampara");
		isDark = !isDark;
		
		oscuridad.SetActive(isDark);
		
		if(isDark){	
			this.gameObject.GetComponent<AudioSource>().volume = 0;
			oscuridad.GetComponent<AudioSource>().Play();
            
			lunchZone.transform.FindChild("btnLamparita/child").GetComponent<Animation>().Play("lampara_reset");
			
			foreach(GameObject g in bebes){
				if( g != null){
					// The baby's grandparent transform, not the baby itself, is moved under the
					// crib, so the whole hierarchy above the baby follows it.
					g.transform.parent.parent = lunchZone.transform.FindChild("habitacion/cunaPadre");
				}
			}
		}else{
			this.gameObject.GetComponent<AudioSource>().volume = 0.7f;
			oscuridad.GetComponent<AudioSource>().Stop();
            
			lunchZone.transform.FindChild("btnLamparita/child").GetComponent<Animation>().Play("lampara_loop");
			
			foreach(GameObject g in bebes){
				if( g != null){
					// Lights on puts that grandparent back under this object.
					g.transform.parent.parent = gameObject.transform;
				}
			}
		}
		// habilitar y desabilitar las gestos de los juguetes y pañales cuando este prendida la lampara
		herramientas.GetComponent<UIScrollView>().enabled = !isDark;
		foreach(Transform herramienta in herramientas.transform){
			BoxCollider col = herramienta.gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
			if( col != null){
				col.enabled = !isDark;
			}	
		}
		
		foreach(GameObject p in panales){
			if( p != null){
				p.GetComponent<UIButtonMessage>().enabled = !isDark;
			}	
		}
		
		// The rocking collider responds only in the dark, the opposite of the tools and diaper
		// buttons.
		colliderMecer.GetComponent<BoxCollider>().enabled = isDark;
		
		if(!isDark){
			// Turning the light back on calls changeStatusBebes(true, true) on the rocking
			// manager.
			colliderMecer.GetComponent<ManagerMecer>().changeStatusBebes(true,true);
		}
		
	}

	/// <summary>
	/// Re-enables the lamp button's collider and starts its looping animation.
	/// </summary>
	public void activeLampara(){
		lunchZone.transform.FindChild("btnLamparita/child").GetComponent<BoxCollider>().enabled = true;
		lunchZone.transform.FindChild("btnLamparita/child").GetComponent<Animation>().Play("lampara_loop");
	}
	
	
	public override void goToScene(GameObject go){
	
		// Only the names "cocina", "cuarto" and "bano" are handled here; every other button goes
		// to the base UIManager.
		if(go.name != "cocina" && go.name != "cuarto" && go.name != "bano"){
			base.goToScene(go);
		}else{
			switch(go.name){
				case "cocina":
					if(currentSceneCunitaBaby != ScenesConstants.SUBSCENE_BABY_CARE_KITCHEN){
						currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_KITCHEN;
						
						ajustarPosicionConFlechas();
					}
					break;
				case "cuarto":
					if(currentSceneCunitaBaby != ScenesConstants.SUBSCENE_BABY_CARE_ROOM){
						currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_ROOM;
						
						ajustarPosicionConFlechas();
					}
					break;
				case "bano":
					if(currentSceneCunitaBaby != ScenesConstants.SUBSCENE_BABY_CARE_BATH){
						currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_BATH;
						
						ajustarPosicionConFlechas();
					}
					break;
			}
			
			// The menu closes even when the chosen page is already shown and nothing moves.
			CerrarMenu();
		}
	}
	
	
	
}
