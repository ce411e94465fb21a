/*
 * Turns a scroll view into pages 1500 units wide. When a drag ends with this object's height
 * unchanged, the panel springs to the next or previous page if it was dragged at least 100 units
 * past the current page's position, and back to that position otherwise; the page is then written
 * to UIManager's scene statics. The page number is sent to the UI root and the slide indicator
 * after every drag, and in the medical care scene a page change also zooms out and hides the
 * tools.
 */
using UnityEngine;

public class UIScrollDragPageable : UIDragScrollView {

	Transform mostrador;
	/// <summary>
	/// Static, so all instances share the current page's panel position; each Start resets it.
	/// </summary>
	static Vector3 initPosition;
	Vector3 initPositionObject;
	Vector3 newPosition;
	static float width;
	private int pages;
	public static int currentPage;
	private GameObject slides;
	
	float posClippingX;

	private GameObject uiRoot;
	private SpringPosition sp;
	private UIRootScene2 uirootscene2;

	void Start(){
		mostrador = scrollView.transform;
		pages = scrollView.pages;
		width = 1500;
		currentPage = 1;
		uiRoot = GameObject.Find("UI Root");
		if(Application.loadedLevel==ScenesConstants.SCENE_MOMMY_MEDICAL_CARE){
		uirootscene2 = uiRoot.GetComponent<UIRootScene2>();
		}
		slides = GameObject.Find("slides");
		Vector4 tempVector = mostrador.GetComponent<UIPanel>().baseClipRegion;
		// Widens the clip region's width (z) by 4000 units.
		tempVector.z = tempVector.z + 4000;
		mostrador.GetComponent<UIPanel>().baseClipRegion = tempVector;
		initPosition = mostrador.transform.localPosition;

	}
	
	void Update () {
	
	}
	
	void OnDragStart(){
		if (uiRoot.GetComponent<UIRootScene2>() != null){
			if(gameObject.name != "m_esponja"){
				uiRoot.SendMessage("startDropScroll");
			}
		}
		initPositionObject = transform.localPosition;
	}
	
	void OnDragEnd () {
		
		if(mostrador != null){
			newPosition = mostrador.transform.localPosition;
		}
		// Compared as truncated ints, so 120.4 and 120.9 both count as 120 and the object is
		// treated as unmoved.
		if((int)transform.localPosition.y == (int)initPositionObject.y){
			Vector3 pos = mostrador.transform.localPosition;
			Debug.Log ("Posicion Inicial Mostrador: "+mostrador.transform.localPosition.x);
			Debug.Log ("Posicion Inicial Herramientas: "+initPosition);
			Debug.Log ("NuevaPosicion+100: "+(newPosition.x+100));
			Debug.Log ("NuevaPosicion-100: "+(newPosition.x-100));

			// With initPosition.x 0, a panel dropped at -130 gives -30 <= 0 and pages forward to
			// -1500; one dropped at -60 meets neither test and springs back to 0.
			if (newPosition.x +100  <= initPosition.x && currentPage < pages) {
				Debug.Log ("Entra en el primer caso porque la posicion nueva pos es menor que la ini");
				mostrador.GetComponent<UIPanel>().RebuildAllDrawCalls();
				pos.x = initPosition.x - width;
				initPosition = pos;
				Debug.Log("*********************************** pos: "+pos);
				SpringPosition.Begin(mostrador.gameObject, pos , 15);
				currentPage++;
				UIManager.currentSceneCunitaBaby = currentPage;
				// currentSceneMami is zero-based, so page 2 gives 1, which
				// ajustarPosicionConFlechas maps to x -1500.
				UIManager.currentSceneMami = currentPage-1;
				if(Application.loadedLevel==ScenesConstants.SCENE_MOMMY_MEDICAL_CARE){
					uirootscene2.setStatusCamera(0);
					uirootscene2.hideAll();				
				}
			}else if (newPosition.x -100 >= initPosition.x && currentPage > 1) {
				Debug.Log ("Entra en el segundo caso porque la posicion nueva pos es mayor que la ini");
				mostrador.GetComponent<UIPanel>().RebuildAllDrawCalls();
				pos.x = initPosition.x + width;
				initPosition = pos;
				SpringPosition.Begin(mostrador.gameObject, pos ,15);
				currentPage--;
				UIManager.currentSceneCunitaBaby = currentPage;
				UIManager.currentSceneMami = currentPage-1;
				if(Application.loadedLevel==ScenesConstants.SCENE_MOMMY_MEDICAL_CARE){
					uirootscene2.setStatusCamera(0);
					uirootscene2.hideAll();
				}
			}else{
				Debug.Log ("No entra en ninguno");
				SpringPosition.Begin(mostrador.gameObject, initPosition ,15);
			}
		}

		if(uiRoot == null){
			uiRoot = GameObject.Find("UI Root");
		}
		uiRoot.SendMessage("getCurrentPage", currentPage);

		if (slides == null) {
			slides = GameObject.Find("slides");
		}
		slides.SendMessage ("changeSlide", currentPage);
	}

	void pruebaBorrar(){
		SpringPosition.Begin(mostrador.gameObject, initPosition ,15);
	}
}
