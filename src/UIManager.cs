/*
 * Runs scene navigation, per-scene setup and the shared menu for a chosen mother and one or two
 * babies who move through a fixed order of Unity scenes. Static fields hold the run's choices
 * (mother, twins, each baby's gender, names, sub-scene indices), so these outlive each
 * Application.LoadLevel. goToScene, goNextScene and goPrevScene record the direction in Singleton,
 * detach or destroy the mother object, show a loading view and load the target. startedScene then
 * reads the loaded level to recolor sprites, spawn or place the mother and prepare the babies.
 * Recoloring renames sprites: a word in each sprite name is swapped and the renamed sprite is
 * loaded from Resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	
	/// <summary>
	/// Mother choice read by every recolor and analytics branch. Only "Negra" and "Pelirroja"
	/// trigger sprite swaps; "Rubia" keeps the base art.
	/// </summary>
	public static string selectedMom = "Rubia";
	
	protected int nextScene;
	protected GameObject Mom;
	
	protected GameObject[] babes;
	
	protected GameObject Babe1;
	protected GameObject Babe2;
	
	protected GameObject Room;
	protected GameObject btnMenu;
	
	/// <summary>
	/// Static, so the gender draw made on the home scene carries into later scenes. Until the first
	/// redraw the defaults give a girl and a boy.
	/// </summary>
	protected static bool isNina1 = true;
	protected static bool isNina2 = false;
	
	/// <summary>
	/// Sub-view of the medical-care scene; the arrow methods move it only between 0 and 1.
	/// </summary>
	public static int currentSceneMami = 0;
	
	/// <summary>
	/// Sub-scene wanted inside the baby-care scene. The ...Loaded copy keeps the one showing when
	/// goToScene started, so a change inside the same scene can be detected.
	/// </summary>
	public static int currentSceneCunitaBaby = 0;
	public static int currentSceneCunitaBabyLoaded = 0;
	
	public static bool pasarScroll = false;
	
	public static string inAppIDAll;

	public List<string> childrenWardrobe = new List<string>();
	public List<string> pregnantWardrobe = new List<string>();
	public List<string> girlWardobre = new List<string>();
	
	protected string pathImage;
	private Sprite new2dSprite;
	
	
	private Camera MainCamera;
	
	/// <summary>
	/// Twins unless a redraw on the home scene says otherwise.
	/// </summary>
	protected static bool isTwin = true;
	
	protected static string name1 = "Babe 1";
	protected static string name2 = "Babe 2";
	
	/// <summary>
	/// Makes the first visit to the home scene keep the default twin and gender values; later
	/// visits redraw them.
	/// </summary>
	protected static bool isFirstTime = true;
	
	protected static float delay = -1;
	
	public static bool esPrimeraVez = true;
	
	public bool menuPopActivo = false;
	
	public GameObject activador;
	
	public PopUpMenuPrin popUpScript;
	private GameObject popUpPrin;
	
	/// <summary>
	/// Stores sound as on the first time the app runs, so later reads of the pref always find a
	/// value.
	/// </summary>
	private void Awake() {
		if(!PlayerPrefs.HasKey("isSoundActive")){
			PlayerPrefs.SetInt("isSoundActive",1);
			isSoundActive = true;
		}else{
			isSoundActive = PlayerPrefs.GetInt("isSoundActive") == 1 ? true : false;
		}
		// The id that unlocks everything in purcharseDone.
		inAppIDAll = "com.elvetec.mynewbaby2.all";
		nextScene = 0;

	}

	private bool isSoundActive;

	#region UIBASE
	public void OnEnable()
	{			
		// Level 0 is skipped. Elsewhere manualHeight is set from the aspect ratio so the width
		// always maps to 1536 virtual units. Both screen values are ints, so the product is
		// divided as an int before it becomes float. Example: 1080x1920 gives 1920*1536/1080 =
		// 2730.
		if (Application.loadedLevel > 0) 
		{
			// AJUSTO EL TAMAÑO DE LA RESOLUCION SEGÚN LA ALTURA DE LA PANTALLA PARA QUE TODO QUEDE DENTRO.
			float height = Screen.height * 1536 / Screen.width;

			UIRoot uiRoot = gameObject.GetComponent<UIRoot>();
			if(uiRoot!=null){
				uiRoot.manualHeight = (int) height;
				Debug.Log ("RESCALO EL UIROOT a "+height);
			}
		}

		// The returned instance is discarded; only the call itself matters here.
		AnalyticsManager.GetInstance ();
			
	}
	
	private void OnDisable() {
	}
	
	/// <summary>
	/// Named menu buttons lead here; the button's GameObject name picks the target. A name not
	/// listed leaves nextScene at whatever value it held before.
	/// </summary>
	public virtual void goToScene(GameObject go){
		Singleton.GetInstance().isPrev = false;
		int lastScene = Application.loadedLevel;
		Singleton.GetInstance().prevScene = lastScene;
		
		// Saved before the switch below can change currentSceneCunitaBaby; the same-scene branch
		// at the end compares the two.
		if(lastScene == ScenesConstants.SCENE_BABY_CARE){
			currentSceneCunitaBabyLoaded = currentSceneCunitaBaby;
		}
		
		switch (go.name)
		{
		case "cuidados":
		{
			nextScene = ScenesConstants.SCENE_MOMMY_MEDICAL_CARE;
			currentSceneMami = 0;
			break;
		}
		case "actividades":
		{
			nextScene = ScenesConstants.SCENE_ACTIVITIES_MOMMY;
			break;
		}
		case "vestir1":
		{
			nextScene = ScenesConstants.SCENE_MATERNITY_DRESS_UP;
			break;
		}
		case "cocina":
		{
			nextScene = ScenesConstants.SCENE_BABY_CARE;
			currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_KITCHEN;
			break;
		}
		case "cuarto":
		{
			nextScene = ScenesConstants.SCENE_BABY_CARE;
			currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_ROOM;	
			break;
		}
		case "bano":
		{
			nextScene = ScenesConstants.SCENE_BABY_CARE;
			currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_BATH;	
			break;
		}
		case "vestir2":
		{
			nextScene = ScenesConstants.SCENE_DRESS_UP;
			
			break;
		}
		case "final":
		{
			nextScene = ScenesConstants.SCENE_BABY_SHOWER;
			break;
		}
		}
		
		// Runs before the finished* calls, so mothers left over from the dress-up or baby-shower
		// scenes are destroyed unless the move is between those two.
		checkMothersDestruction(lastScene,nextScene);
		
		// Direction comes from build indices: a lower target counts as going back and sets isPrev
		// for the next scene to read.
		if(lastScene > nextScene){
			Singleton.GetInstance().isPrev = true;
			Singleton.GetInstance().prevScene = lastScene;
			finishedPrevScene();   
			
		}else if(lastScene < nextScene){
			finishedNextScene();
		}
		// Same level: in baby care a new sub-scene (for example "bano" pressed while the kitchen
		// shows) reloads the scene; otherwise the menu just closes.
		if(lastScene != nextScene){
			PasarScene();
		}else{
			if(lastScene == ScenesConstants.SCENE_BABY_CARE)
			{
				if(currentSceneCunitaBabyLoaded == currentSceneCunitaBaby)
				{
					CerrarMenu();
				}else{
					PasarScene();
				}
			}
			else
			{
				CerrarMenu();
			}
		}	
	}
	
	/// <summary>
	/// Shows the loading view and frees unused assets before the synchronous load of nextScene.
	/// </summary>
	private void PasarScene(){
		UIManager.showLodingView();
		Resources.UnloadUnusedAssets();  // Descarga sprites que no se están usando
		
		Application.LoadLevel(nextScene);
	}
	
	/// <summary>
	/// Needs an object tagged btnMenuGenerico with a PopUpMenuPrin component.
	/// </summary>
	protected void CerrarMenu()
	{
		popUpPrin = GameObject.FindGameObjectWithTag("btnMenuGenerico");
		popUpScript = popUpPrin.GetComponent<PopUpMenuPrin>();
		popUpScript.touchCancel();
	}
	
	/// <summary>
	/// Forward arrow. Inside baby care it steps the sub-scene number until it reaches the bath
	/// sub-scene, and only then leaves the scene. Medical care has two sub-views (0 and 1) and
	/// works the same way.
	/// </summary>
	public void goNextSceneB(){
		int lastScene = Application.loadedLevel;
		if(lastScene == ScenesConstants.SCENE_BABY_CARE)
		{
			if(currentSceneCunitaBaby < ScenesConstants.SUBSCENE_BABY_CARE_BATH)
			{
				currentSceneCunitaBaby ++;			
				UIRootScene4 roote = gameObject.GetComponent <UIRootScene4>();
					
				roote.ajustarPosicionConFlechas();
			}			
			else
			{
				goNextScene();
			}
		}
		else if(lastScene == ScenesConstants.SCENE_MOMMY_MEDICAL_CARE)
		{
			
			if(currentSceneMami < 1)
			{
				currentSceneMami ++;			
				
				UIRootScene2 roote = gameObject.GetComponent <UIRootScene2>();
				roote.ajustarPosicionConFlechas();		
				roote.hideAll();
				
				// Only the forward step into view 1 plays the scale's Appear animation; the back
				// step does not.
				roote.bascula.GetComponent<Animator>().Play("Appear");
				
				roote.setStatusCamera(0);
			}			
			else
			{
				goNextScene();
			}
		}
	}
	
	
	/// <summary>
	/// The next scene is always the next build index. Leaving maternity dress-up first resets baby
	/// care to the kitchen, so it opens at its first sub-scene.
	/// </summary>
	public void goNextScene(){
		if(Application.loadedLevel == ScenesConstants.SCENE_MATERNITY_DRESS_UP)
		{
			currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_KITCHEN;
		}
		
		UIManager.showLodingView();
		
		Singleton.GetInstance().isPrev = false;
		int lastScene = Application.loadedLevel;
		Singleton.GetInstance().prevScene = lastScene;
		nextScene = lastScene+1;
		
		finishedNextScene();	
		
		Resources.UnloadUnusedAssets();  // Descarga sprites que no se están usando
		Application.LoadLevel(nextScene);
		
	}
	
	/// <summary>
	/// Mirror of goNextSceneB: it walks the sub-scenes down to the kitchen or view 0 before loading
	/// the previous build index.
	/// </summary>
	public void goPrevSceneB(){
		int lastScene = Application.loadedLevel;
		if(lastScene == ScenesConstants.SCENE_BABY_CARE)
		{
			if(currentSceneCunitaBaby > ScenesConstants.SUBSCENE_BABY_CARE_KITCHEN)
			{
				currentSceneCunitaBaby --;
				
				UIRootScene4 roote = gameObject.GetComponent <UIRootScene4>();
				
				roote.ajustarPosicionConFlechas();
			}	
			else
			{
				goPrevScene();
			}
		}
		else if(lastScene == ScenesConstants.SCENE_MOMMY_MEDICAL_CARE)
		{
			
			if(currentSceneMami > 0)
			{
				currentSceneMami --;			
				
				UIRootScene2 roote = gameObject.GetComponent <UIRootScene2>();
				
				roote.ajustarPosicionConFlechas();
				roote.hideAll();
				
				roote.setStatusCamera(0);
			}			
			else
			{
				goPrevScene();
			}
		}
	}
	
	public void goPrevScene(){
		
		UIManager.showLodingView();
		
		// Leaving the baby-shower scene does not touch isPrev, so it keeps whatever value was last
		// stored.
		if(Application.loadedLevel != ScenesConstants.SCENE_BABY_SHOWER){
			Singleton.GetInstance().isPrev = true;	
		}
		int lastScene = Application.loadedLevel;
		Singleton.GetInstance().prevScene = lastScene;
		nextScene = lastScene-1;
		
		finishedPrevScene();
		
		Resources.UnloadUnusedAssets();  // Descarga sprites que no se están usando
		Application.LoadLevel(nextScene);
	}
	
	/// <summary>
	/// Returns from the knitting scene straight to the activities scene, marked as a backward move.
	/// Unlike the other loaders, it does not unload unused assets.
	/// </summary>
	public void exitSceneOvillo(){
		UIManager.showLodingView();
		
		Singleton.GetInstance().isPrev = true;	
		Singleton.GetInstance().prevScene = 7;

		finishedPrevScene();
		
		Application.LoadLevel(ScenesConstants.SCENE_ACTIVITIES_MOMMY);
	}
	#endregion
	/// <summary>
	/// Must be called once each scene has loaded. Ads are checked first, then play is tracked for
	/// the home scene or for the selected mother. After that the level decides the setup.
	/// </summary>
	public void startedScene() {

		// Adv LOGIC
		ManagerAdvertisements ads = SingletonGameObject<ManagerAdvertisements>.Instance;
		ads.checkAdsBanner (Application.loadedLevel);
		ads.checkAdsIntersital (Application.loadedLevel);


		if (Application.loadedLevel == ScenesConstants.SCENE_HOME) {
		AnalyticsManager.GetInstance().TrackPlayInScene (AnalyticsCharacterType.HOME);
		} else {
			// A mother name outside these three cases is not tracked.
			switch (UIManager.selectedMom) {
			case "Rubia": {
				AnalyticsManager.GetInstance().TrackPlayInScene (AnalyticsCharacterType.PENNY);
				break;
			}
			case "Pelirroja": {
				AnalyticsManager.GetInstance().TrackPlayInScene (AnalyticsCharacterType.ALISON);
				break;
			}
			case "Negra": {
				AnalyticsManager.GetInstance().TrackPlayInScene (AnalyticsCharacterType.CLAIRE);
				break;
			}
		}
	}

		switch (Application.loadedLevel) {
		case ScenesConstants.SCENE_SPLASH:
			{
				break;
			}
		case ScenesConstants.SCENE_HOME:
			{
				// Random.Range with ints excludes the upper bound. Twins therefore come out for 0,
				// 2 or 3 of 0..3 (3 in 4), and each gender flag is 1 of 0..1 (1 in 2).
				if (!isFirstTime) {
					
					isTwin = Random.Range (0, 4) !=1;
					isNina1 = Random.Range (0, 2) == 1;
					isNina2 = Random.Range (0, 2) == 1;
				}
				
				isFirstTime = false;
				Debug.Log ("REsult: " + isTwin + " " + isNina1 + " " + isNina2);
				
				break;
			}
		case ScenesConstants.SCENE_MOMMY_MEDICAL_CARE:
			{
				prepareMom ("_scn2");
				StartCoroutine ("prepareBabes");
				break;
			}
		case ScenesConstants.SCENE_ACTIVITIES_MOMMY:
			{
				prepareMom ("_scn2");
				
				// Marks the medical-care scene as finished on its last view, so going back enters
				// view 1.
				currentSceneMami = 1;
				break;
			}
		case ScenesConstants.SCENE_MATERNITY_DRESS_UP:
			{
				prepareMom (string.Empty);
				currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_KITCHEN;
				break;
			}
		case ScenesConstants.SCENE_BABY_CARE:
			{
				// Mom is cleared because baby care has no mother; finishedNextScene and
				// finishedPrevScene then skip it.
				StartCoroutine ("prepareBabes");
				Mom = null;
				break;
			}
		case ScenesConstants.SCENE_DRESS_UP:
			{	
				
				currentSceneCunitaBaby = ScenesConstants.SUBSCENE_BABY_CARE_BATH;
				
				// A mother carried over from the baby-shower scene is reused. Only when none is
				// found is the prefab instantiated.
				Mom = GameObject.FindWithTag ("Madre");
				
				Debug.Log ("La Madre es :" + Mom);
				Debug.Log ("El Singlenton es :" + Singleton.GetInstance ().isPrev);
				
				if (Mom == null) {
					
					instantiatePrefabMomSelected ("Rubia_Scene5");
				}
				
				positionMomSelected ();
				
				StartCoroutine ("prepareBabes");
				break;
			}
		case ScenesConstants.SCENE_BABY_SHOWER:
			{
				Mom = GameObject.FindWithTag ("Madre");
				
				if (Mom == null) {
					instantiatePrefabMomSelected ("Rubia_Scene5");
				}
				// positionMomFinal also removes the second baby's label when there is one baby.
				positionMomFinal ();
				
				StartCoroutine ("prepareBabes");
				break;
			}
		case ScenesConstants.SCENE_KNIT:
		{
			changeSpritesOvillo ();
			break;
		}
		default:
			{
				break;
			}
		}
		
	}
	
	/// <summary>
	/// Recolors the knitting background and hands. Both searches expect objects named Bkg and
	/// tagged Manos.
	/// </summary>
	private void changeSpritesOvillo () {
		string changeColor = "rubia";
		
		if (selectedMom == "Negra") {
			changeColor = "negra";
		} else if (selectedMom == "Pelirroja") {
			changeColor = "pelirroja";
		}
		
		if (changeColor != "rubia") {
			replaceSpriteInChildren (GameObject.Find("Bkg"), "rubia", changeColor, "Sprites/", false);
			replaceSpriteInChildren (GameObject.FindWithTag("Manos"), "rubia", changeColor, "Sprites/tejer_manos_aguja/", false);
		}
	}
	
	/// <summary>
	/// folder selects a scene-specific sprite set. For example, "_scn2" with "Negra" loads from
	/// "Sprites/negra_scn2/" with "rubia" in each name replaced by "negra". An object tagged Madre
	/// must exist.
	/// </summary>
	private void prepareMom(string folder) {
		
		Mom = GameObject.FindWithTag ("Madre");
		Mom.name = "Madre";
		if (selectedMom == "Negra") {
			
			replaceSpriteInChildren (Mom, "rubia", "negra", "Sprites/negra"+folder+"/",false);
			
		} else if (selectedMom == "Pelirroja") {
			
			replaceSpriteInChildren (Mom, "rubia", "pelirroja", "Sprites/pelirroja"+folder+"/",false);
			
		}
	}
	
	/// <summary>
	/// StartCoroutine runs this body up to the yield at once, so every swap happens in the frame
	/// that starts it. At least one object tagged bebe must exist. Running it twice does no harm:
	/// once "ninio" or "rubio" has been swapped, those search words no longer appear.
	/// </summary>
	public IEnumerator prepareBabes() {
		if(selectedMom != string.Empty) {
			babes = GameObject.FindGameObjectsWithTag ("bebe");
			Babe1 = babes [0];
			
			if(babes.Length > 1) {
				Babe2 = babes[1];
				
				if(!isTwin) {
					Debug.Log("EL OBJETO DESTRUIDO ES :" + gameObject.name);
					// Destroy takes effect at the end of the frame, so Babe2 still compares
					// non-null below; the isTwin checks are what keep its sprites from changing.
					// In baby care the single baby is centred at x = 0.
					Destroy(Babe2);
					if(Application.loadedLevel == ScenesConstants.SCENE_BABY_CARE) {
						Vector3 position = Babe1.transform.localPosition;
						position.x = 0;
						Babe1.transform.localPosition = position;
					}
				}
			}
			
			// The gender swap runs before the hair swap, and each works on the current name. For
			// example, "x_ninio_rubio" becomes "x_ninia_rubio", then "x_ninia_negro" for the
			// dark-haired mother.
			if(isNina1) {
				changeSpriteNina(Babe1);
			}
			if(isNina2 && Babe2 != null && isTwin) {
				
				changeSpriteNina(Babe2);
			}
			
			if (selectedMom == "Negra") {
				
				replaceSpriteInChildren (Babe1, "rubio", "negro", "Sprites/bebes/", true);
				
				if(Babe2 != null && isTwin) {
				replaceSpriteInChildren (Babe2, "rubio", "negro", "Sprites/bebes/", true);
				}
				
			} else if (selectedMom == "Pelirroja") {
				
				replaceSpriteInChildren (Babe1, "rubio", "pelirrojo", "Sprites/bebes/", true);
				
				if(Babe2 != null && isTwin) {
				replaceSpriteInChildren (Babe2, "rubio", "pelirrojo", "Sprites/bebes/", true);
				}
			}
			
			yield return null;
		}
	}
	
	private void changeSpriteNina(GameObject babeToChange) {
		
		replaceSpriteInChildren (babeToChange, "ninio","ninia","Sprites/bebes/",true);
		
	}
	
	/// <summary>
	/// Walks every UI2DSprite under parent, inactive ones included. It replaces every occurrence of
	/// wordSearch in the sprite name and loads pathBase plus the new name. On success the old
	/// sprite and its texture are unloaded before the new one is assigned. On failure the old
	/// sprite stays and the path is logged. MakePixelPerfect resizes the widget to the new sprite's
	/// size.
	/// </summary>
	private void replaceSpriteInChildren(GameObject parent, string wordSearch, string replaceSearch, string pathBase, bool makePixelPerfect) {
		UI2DSprite[] children = parent.GetComponentsInChildren<UI2DSprite>(true);
		
		foreach(UI2DSprite child in children) {
			
			if(child.sprite2D != null) {
				
				string spriteName = child.sprite2D.name;
				
				if(spriteName.Contains(wordSearch)) {
					
					string newSpriteName = spriteName.Replace(wordSearch,replaceSearch);
					
					new2dSprite = Resources.Load<Sprite>(pathBase + newSpriteName);	
					
					if(new2dSprite != null) {
						Resources.UnloadAsset(child.sprite2D);
						Resources.UnloadAsset(child.mainTexture);
						child.sprite2D = new2dSprite;
						if (makePixelPerfect) child.MakePixelPerfect();
					}
					else {
						Debug.Log("Sprite No he encontrado; " + pathBase + newSpriteName);	
					}
					
				} 
			}
		}
	}
	
	/// <summary>
	/// Puts the mother under UI Root, 0.16 of the anchor's width to the left, at 90% scale.
	/// </summary>
	private void positionMomSelected() {
		Mom = GameObject.FindWithTag ("Madre");
		GameObject UIRootObject = GameObject.Find ("UI Root");
		
		Mom.transform.parent = UIRootObject.transform;
		
		if (Mom != null) {
			Mom.GetComponent <UIAnchor>().uiCamera = MainCamera;
			Mom.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.16f, 0);
			Mom.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			
		}
		
	}
	
	/// <summary>
	/// In the photo scene the mother goes under the panel tagged panel_foto, shifted 0.2 left at
	/// 80% scale. For a single baby the bebe2 label under PanelPaFoto/textos is destroyed at once,
	/// so the text is not laid out with it.
	/// </summary>
	private void positionMomFinal() {
		Mom = GameObject.FindWithTag ("Madre");
		
		if (Mom != null) {
			Mom.GetComponent <UIAnchor>().uiCamera = MainCamera;
			Mom.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.2f, 0);
			Mom.transform.parent = GameObject.FindWithTag("panel_foto").transform;
			Mom.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		
		if(!isTwin) {
			Debug.Log("Destruimos bebe 2");
			Object.DestroyImmediate(GameObject.Find("PanelPaFoto").transform.FindChild("textos").FindChild("bebe2").gameObject,true);
		}
		
	}
	
	private void positionBabeSelected() {
		Debug.Log("LA HE COMENTADO ENTERITA CON MNB2");
	}
	
	/// <summary>
	/// Detaching while leaving dress-up takes the mother out of that scene's UI hierarchy before
	/// the load.
	/// </summary>
	public void finishedNextScene() {
		if (Application.loadedLevel == ScenesConstants.SCENE_DRESS_UP && Mom != null) {
			Mom.transform.parent = null;
		}
	}
	
	public void finishedPrevScene() {
		if (Application.loadedLevel == ScenesConstants.SCENE_BABY_SHOWER && Mom != null) {
			Mom.transform.parent = null;
			Mom.GetComponent <UIAnchor>().uiCamera = MainCamera;
		}
	}
	
	public void loadSceneOvillo() {
		UIManager.showLodingView();
		
		Application.LoadLevel("Scene3bActividadesPremama");
	}
	
	/// <summary>
	/// Only "Rubia_Scene5" gets the body changes. With one baby the second baby child is removed
	/// and the one-armed pose and its clothing are shown; twins slow the second baby's animator to
	/// 0.6. The hair swap here uses the base "Sprites/negra/" or "Sprites/pelirroja/" folder with
	/// pixel-perfect sizing.
	/// </summary>
	public void instantiatePrefabMomSelected(string prefabName) {
			
			if(selectedMom != string.Empty) {
				Mom = Instantiate(Resources.Load(prefabName)) as GameObject;
				
				GameObject UIRootObject = GameObject.Find("UI Root");
				Mom.transform.parent = UIRootObject.transform;
				Mom.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				
				if(prefabName == "Rubia_Scene5") {
					if(!isTwin) {
						Debug.Log("Destruimos bebe 2");
						Object.DestroyImmediate(Mom.transform.FindChild("bebe2").gameObject,true);
						Mom.transform.FindChild("madre/brazo_izq").gameObject.SetActive(true);
						Mom.transform.FindChild("madre/mano_izq").gameObject.SetActive(false);
						Mom.transform.FindChild("madre/ropa_madre/vestido_02").gameObject.SetActive(true);
						Mom.transform.FindChild("madre/ropa_madre/top_02").gameObject.SetActive(true);
					} else {
						Mom.transform.FindChild("bebe2").gameObject.GetComponent<Animator>().speed = 0.6f;
					}
					StartCoroutine("prepareBabes");
				}
				
				if (selectedMom == "Negra") {
					replaceSpriteInChildren (Mom, "rubia", "negra", "Sprites/negra/",true);
				} else if (selectedMom == "Pelirroja") {
					replaceSpriteInChildren (Mom, "rubia", "pelirroja", "Sprites/pelirroja/",true);
				}
				
				Mom.name = "Madre";
			}
		
		Mom.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.16f, 0);
		Mom.GetComponent<UIAnchor>().uiCamera = MainCamera;
	}

	
	public void delayBabe() {
		Debug.Log("LA HE COMENTADO ENTERITA CON MNB2");
	}
	
	
	#region medotos Del Boton Menu ++
		/// <summary>
		/// The popup is added under UI Root and named after its prefab. A non-null text is
		/// delivered through SendMessage("setText").
		/// </summary>
		public void instanciatePopUp(string popUpName, string text) {
		GameObject fuente = Resources.Load (popUpName) as GameObject;
		
		GameObject UIRootObject = GameObject.Find ("UI Root");
		
		fuente = NGUITools.AddChild (UIRootObject, fuente);
		fuente.name = popUpName;
		
		if (text != null) {
			fuente.SendMessage ("setText", text);
		}
	}
	
	public void showPopMenu() 
	{
		menuPopActivo = true;
		GameObject fuente = Resources.Load("MenuPop") as GameObject;
		GameObject UIRootObject = GameObject.Find ("UI Root");
		fuente = NGUITools.AddChild(UIRootObject, fuente);

		// Uses the same virtual-height formula as OnEnable. Below 2050 (for example 1536x2048
		// gives 2048) the pop panel shrinks by 12% in x and y (scale 1 becomes 0.88), moves, and
		// the activador object is hidden.
		float height = Screen.height * 1536 / Screen.width;
		if (height < 2050) 
		{
			GameObject popObj = GameObject.Find("pop");
			Debug.Log ("ENTRA EN MODO IPAD");
			float derSx, derSy, smallScale;
			
			smallScale = popObj.transform.localScale.y * 12 /100;
			
			derSx = popObj.transform.localScale.x * 12 /100;
			
			popObj.transform.localScale -= new Vector3(derSx,smallScale,0);
			popObj.transform.localPosition = new Vector3(-73f, 120f, 0f);
			
			if(activador != null){
				activador.SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// Named "loading" so destroyLoading can find it by name.
	/// </summary>
	public static void showLodingView() {
		
		GameObject fuente = Resources.Load ("loadingView") as GameObject;
		
		GameObject UIRootObject = GameObject.Find ("UI Root");
		
		fuente = NGUITools.AddChild (UIRootObject, fuente);
		
		fuente.name = "loading";
	}
	
	public static void destroyLoading() 
	{
		GameObject loadingObject = GameObject.Find("loading");
		
		Destroy(loadingObject);
	}

	private void btnMoreApp() {
	}

	private void touchMenu()
	{		
		Debug.Log ("touchMenu***");
		btnMenu = GameObject.FindWithTag("btnMenuGenerico");
		Debug.Log ("touchMenu*** "+btnMenu.name);
		// Toggles the menu open or closed by flipping the animator's desplegar flag.
		bool desplegar = btnMenu.GetComponent<Animator>().GetBool("desplegar");
		btnMenu.GetComponent<Animator>().SetBool("desplegar",!desplegar);
	}
	
	private void touchShop() {
		instanciatePopUp("popUpInfo", "To be defined... ;)");
	}

	private void touchSound() {
		Debug.Log ("touchSound");
		btnMenu = GameObject.FindWithTag("btnMenuGenerico");
		// State is read from the pref rather than the field, so a change made in another scene's
		// instance is respected. The on-button child is hidden to show the off state, and the
		// global volume and the pref are set together.
		isSoundActive = PlayerPrefs.GetInt("isSoundActive") == 1 ? true : false;
		if(isSoundActive){
			//Bloqueamos el audio seteando a 0 el valor del AudioListener.volume
			isSoundActive = false;
			btnMenu.transform.FindChild("pop").FindChild("popUp").FindChild("menu").FindChild("MenuRosaArribaRoot").FindChild("MenuRosaArriba").FindChild("borde_superior").FindChild("root").FindChild("btn_sonido_off").FindChild("btn_sonido_on").gameObject.SetActive(false);
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("isSoundActive",0);
		}else{
			//Mostramos el audio seteando a 1 el valor del AudioListener.volume
			isSoundActive = true;
			btnMenu.transform.FindChild("pop").FindChild("popUp").FindChild("menu").FindChild("MenuRosaArribaRoot").FindChild("MenuRosaArriba").FindChild("borde_superior").FindChild("root").FindChild("btn_sonido_off").FindChild("btn_sonido_on").gameObject.SetActive(true);
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("isSoundActive",1);
		}
	}
	
	/// <summary>
	/// Restores only the muted state at scene start: with pref 0 the on-button is hidden and volume
	/// is 0, and with pref 1 nothing changes here.
	/// </summary>
	public void setSound(){
		btnMenu = GameObject.FindWithTag("btnMenuGenerico");
		if(PlayerPrefs.GetInt("isSoundActive") == 0){
			if(btnMenu != null){
				btnMenu.transform.FindChild("pop").FindChild("popUp").FindChild("menu").FindChild("MenuRosaArribaRoot").FindChild("MenuRosaArriba").FindChild("borde_superior").FindChild("root").FindChild("btn_sonido_off").FindChild("btn_sonido_on").gameObject.SetActive(false);
			}
			AudioListener.volume = 0;
		}
	}

	public void touchHome() {
		instanciatePopUp ("popUpHome", LocalizationManager.getInstance ().GetText ("back_home"));
	}
	
	public void touchRate() {

	}
	
	
	/// <summary>
	/// A lock is removed when the purchase id matches either of its bundle ids; the all-items id
	/// removes every lock. FindObjectOfType returns one object, so only one PurchaseItemShop is
	/// destroyed per call.
	/// </summary>
	public virtual void purcharseDone(string purcharseId){		

		if(purcharseId != UIManager.inAppIDAll)
		{
			bool wardrovePaid = checkWardrobesPayments(purcharseId);
			if(wardrovePaid){	
				//SE HA COMPRADO EL ARMARIO AL QUE PERTENECE EL ULTIMO PAGO COMPRADO
				Debug.Log("SE HA COMPRADO EL ARMARIO AL QUE PERTENECE EL ULTIMO PAGO COMPRADO");
			}			
		}
		
		//SE DESTRUYEN LOS BLOQUEOS Segun en elemento comprado, no el armario si no el elemento
		LockedButton[] allLocks = FindObjectsOfType<LockedButton>();
		
		foreach (LockedButton lockEvent in allLocks){
			if (purcharseId == UIManager.inAppIDAll || purcharseId == lockEvent.GetPayment().bundleId || purcharseId == lockEvent.GetPayment().bundleId2){
				Destroy(lockEvent.gameObject);
			}
		}
			
		if (purcharseId == UIManager.inAppIDAll) {
			PurchaseItemShop purchaseLockGigante= FindObjectOfType<PurchaseItemShop>();
			if (purchaseLockGigante != null)
			{
				Destroy(purchaseLockGigante.gameObject);
			}
		}
	}	
	
	#endregion
	/// <summary>
	/// Example: 1024x768 gives
	/// "&lt;persistentDataPath&gt;/screen_1024x768_&lt;yyyy-MM-dd_HH-mm-ss&gt;.png". The timestamp
	/// is to the second, so names repeat within the same second.
	/// </summary>
	public static string ScreenShotName(int width, int height) {
		
		return string.Format("{0}/screen_{1}x{2}_{3}.png", 
		                     Application.persistentDataPath, 
		                     width, height, 
		                     System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}
	
	private void saveImageToPhotoAlbumSucceededEvent ()
	{
		instanciatePopUp ("popUpInfo", LocalizationManager.getInstance ().GetText ("image_saved"));
	}
	
	private void saveImageToPhotoAlbumFailedEvent (string error)
	{
		instanciatePopUp ("popUpInfo", LocalizationManager.getInstance ().GetText ("image_saved_failed"));
	}
	
	/// <summary>
	/// Every object with the tag needs a BoxCollider.
	/// </summary>
	public void setBoolActiveCollider(string tag, bool value) {
		GameObject[] objects = GameObject.FindGameObjectsWithTag(tag);
		foreach(GameObject go in objects) {
			go.GetComponent<BoxCollider>().enabled = value;
		}
	}
	
	/// <summary>
	/// The result art and voice follow the twin and gender flags. For example, twins with isNina1
	/// true and isNina2 false load "Sprites/bebes/her_ecografo_pensamiento_twins_girl_boy". The
	/// clip strings are read by ManagerSound.
	/// </summary>
	public void setResultEcografia() {
		GameObject ecografiaObject = transform.FindChild ("ecografia_pensamiento").gameObject;
		GameObject resultObject = ecografiaObject.transform.FindChild("result").gameObject;
		UI2DSprite result2d = resultObject.GetComponent <UI2DSprite>();
		
		string resultSprite = "her_ecografo_pensamiento_";
		
		if(isTwin) {
			if(isNina1 && isNina2) {
				resultSprite += "twins_girls";
				ecografiaObject.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx_otros/sfx_mnb2_vo_mom_theyretwinstwogirls";
			} else if (!isNina1 && !isNina2) {
				resultSprite += "twins_boys";
				ecografiaObject.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx_otros/sfx_mnb2_vo_mom_theyretwinstwoboys";
			} else {
				resultSprite += "twins_girl_boy";
				ecografiaObject.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx_otros/sfx_mnb2_vo_mom_theyretwinsaboyandagirl";
			}
		} else {
			Debug.Log("*+ NO isTwin");
			if(isNina1) {
				resultSprite += "girl";
				ecografiaObject.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx_otros/;sfx_mnb2_vo_mom_itsagirl_1,sfx_mnb2_vo_mom_itsagirl_2";
			} else {
				resultSprite += "boy";
				ecografiaObject.GetComponent<ManagerSound>().clipsByCode = "Sounds/fx_otros/;sfx_mnb2_vo_mom_itsaboy_1,sfx_mnb2_vo_mom_itsaboy_2"; 
			}
		}

		Sprite sprite = Resources.Load<Sprite>("Sprites/bebes/"+resultSprite);
		Resources.UnloadAsset(result2d.sprite2D);
		Resources.UnloadAsset(result2d.mainTexture);
		result2d.sprite2D = sprite;
		
		result2d.MakePixelPerfect();
	}
	
	public void setCarpetaPhoto() {
		GameObject field1;
		GameObject field2;
		
		// Outside the baby-shower scene the fields are children of this object; there they are
		// found by global name.
		if(Application.loadedLevel != ScenesConstants.SCENE_BABY_SHOWER) {
			field1 = transform.FindChild ("capeta_Nombres").FindChild("carpeta").FindChild("Field1").gameObject;
			field2 = transform.FindChild ("capeta_Nombres").FindChild("carpeta").FindChild("Field2").gameObject;
		} else { //VERSION FOTO = 7;
			field1 = GameObject.Find("Field1");
			field2 = GameObject.Find("Field2");
		}
		
		
		
		// Field1 is searched for "ninia" and Field2 for "ninio", so the two fields start from
		// opposite genders, matching the defaults isNina1 true and isNina2 false.
		if(!isNina1) {
			replaceSpriteInChildren(field1, "ninia","ninio","Sprites/carpeta/",true);
		}
		if(isNina2 && field2 != null && isTwin) {	
			replaceSpriteInChildren(field2, "ninio","ninia","Sprites/carpeta/",true);
		}
		
		if (selectedMom == "Negra") {
			
			replaceSpriteInChildren(field1, "rubio", "negro", "Sprites/carpeta/", true);
			
			if(field2 != null && isTwin) {
				replaceSpriteInChildren(field2, "rubio", "negro", "Sprites/carpeta/", true);
			}
			
		} else if (selectedMom == "Pelirroja") {
			
			replaceSpriteInChildren(field1, "rubio", "pelirrojo", "Sprites/carpeta/", true);
			
			if(field2 != null && isTwin) {
				replaceSpriteInChildren(field2, "rubio", "pelirrojo", "Sprites/carpeta/", true);
			}
		}
	}
	
	/// <summary>
	/// With one baby, the second name and the joining label are destroyed instead of filled.
	/// </summary>
	public void setNamesFinalScene(GameObject text1, GameObject text2, GameObject textAnd) {
		if(!isTwin) {
			Object.Destroy(text2);
			Object.Destroy(textAnd);
		} else {
			text2.GetComponent<UILabel>().text = name2;
		}
		text1.GetComponent<UILabel>().text = name1;
	}
	
	/// <summary>
	/// Uses Babe1 and Babe2 as set by prepareBabes on this instance; each needs a nino_negro child
	/// with ManagerBebe.
	/// </summary>
	public void animateNinos() {
		if(isTwin) {
			Babe2.transform.FindChild("nino_negro").gameObject.GetComponent<ManagerBebe>().startAnimatorAfterSetNames();
		}
		Babe1.transform.FindChild("nino_negro").gameObject.GetComponent<ManagerBebe>().startAnimatorAfterSetNames();
	}
	
	/// <summary>
	/// The second name is kept only for twins; otherwise the earlier name2 stays.
	/// </summary>
	public void setNames(string newvalue1, string newvalue2) {
		if (isTwin) {
			name2 = newvalue2;
		}
		name1 = newvalue1;
	}
	
	public bool getIsTwin() {
		return isTwin;
	}
	
	/// <summary>
	/// Applies the scene-2 mother recolor to objects created after prepareMom ran.
	/// </summary>
	public void changeSpritePrefabs(GameObject prefabs) {
		Debug.Log("*****DALE!!!");
		
		if (selectedMom == "Negra") {
			replaceSpriteInChildren (prefabs, "rubia", "negra", "Sprites/negra_scn2/",false);
		} else if (selectedMom == "Pelirroja") {
			replaceSpriteInChildren (prefabs, "rubia", "pelirroja", "Sprites/pelirroja_scn2/",false);
		}
	}

	/// <summary>
	/// The mother is kept only when moving between dress-up and baby shower in either direction;
	/// leaving either scene for any other destroys every object tagged Madre.
	/// </summary>
	private void checkMothersDestruction (int currentScene, int nextScene)
	{
		if (currentScene != nextScene) {
			if (currentScene == ScenesConstants.SCENE_DRESS_UP && nextScene != ScenesConstants.SCENE_BABY_SHOWER) {
				unloadAllMothers ();
			} else if (currentScene == ScenesConstants.SCENE_BABY_SHOWER && nextScene != ScenesConstants.SCENE_DRESS_UP) {
				unloadAllMothers ();
			}
			
		}
	}
 
	private void unloadAllMothers() {
		GameObject[] childObjects = GameObject.FindGameObjectsWithTag ("Madre");
 
		if (childObjects != null) {
			for (int i = 0; i < childObjects.Length; i++) {
				GameObject selectedObject = childObjects [i];
				
				if (selectedObject != null) {
					
					Destroy (selectedObject);
				}
			}
		}
	}
	
	public static List<IAPProduct> productsList = new List<IAPProduct>();
	
	/// <summary>
	/// A missing key reads as 0, so an unknown id counts as not bought.
	/// </summary>
	public static bool HasBought(string id){
		return PlayerPrefs.GetInt(id) == 1;
	}
	
	/// <summary>
	/// Linear search returning the first product with the id, or null when none matches.
	/// </summary>
	public static IAPProduct GetProduct(string ID)
	{
		foreach (IAPProduct p in productsList) 
		{
			if (p.productId == ID) 
			{
				return p;
			}
		}
		return null;
	}
	
	public static void RestorePurchasePrefs(string ID){
		PlayerPrefs.SetInt (ID, 1);
	}
	
	public bool checkWardrobesPayments(string id) {
		return true;
	}
	
	public bool checkPayment(string id) {
		return true;
	}
}
