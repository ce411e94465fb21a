/*
 * Shows a promo button only in the scenes listed in KEY_SCENES, and only when the current config
 * has the in-game promo turned on; otherwise Start destroys the GameObject. Loading first prepares
 * the popup. It then fetches the button texture through the loader when a refresh is due or
 * nothing is cached, and otherwise reuses the cached texture. Both routes end in
 * ImageLoadedCallback, which applies the texture and plays Show. Pressing the button tries to
 * launch another Android app and opens the popup when no launch intent is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class ConfigIngamePromoButton : MonoBehaviour {
	
	/// <summary>
	/// The HOME pair is used for TOP_LEFT and the ACTIVITY pair for every other position.
	/// </summary>
	private const float OFFSET_X_HOME = -10f;
	private const float OFFSET_X_ACTIVITY = 88f;
	private const float OFFSET_Y_HOME = -215f;
	private const float OFFSET_Y_ACTVITY = -205f;
	
	private const string ANIMATION_SHOW = "Show";
	private const string ANIMATION_HIDE = "Hide";
	private const string ANIMATION_IDLE = "Idle";
	
	/// <summary>
	/// Each name must match Application.loadedLevelName exactly, case included.
	/// </summary>
	private List<string> KEY_SCENES = new List<string>() { 
		"Scene2CuidadosMedicos", 
		"Scene3ActividadesPremama",
		"Scene4CunitaBebe",
		"Scene5DessUp",
		"Scene6Finish",
		"Scene3bActividadesPremama",
		"Scene3cDressUp"
	};
	
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);

	[DllImport ("__Internal")]
    private static extern void UtilIOSPlugin_OpenAppWithUrlScheme(string closedMethod, string urlScheme);
	
	public bool imageDowloaded = false;
	
	public UITexture buttonImage;
	public RectTransform parentRect;
	public ConfigIngamePromoPopup popup;
	
	/*--Private attrs--*/
	private IngamePromoButton _ingamePromoButton;
	private Animator _animator;
	private bool _isHidden = false;
	
	void Start () {
		if (ShouldShowIngamePromoButton()) {
			_animator = GetComponent<Animator>();
			LoadIngamePromoButton();
		} else {
			Destroy (this.gameObject);
		}
	}
		
	public void LoadIngamePromoButton() {
		// This must be set before the texture request, because its image and scheme fields are
		// read later.
		_ingamePromoButton = SingletonGameObject<HomeCollectionManager>.Instance.GetIngamePromoButton();
		
		// Cargar popup
		popup.LoadPopUp();
		
		// Cargar boton
		if (SingletonGameObject<HomeCollectionManager>.Instance.ShouldRefreshIngamePromoTextures()
			|| SingletonGameObject<HomeCollectionManager>.Instance.GetIngamePromoTexture() == null) {
			// The request path is the image path prefix followed by the button's image name.
			SingletonGameObject<Texture2DLoaderManager>.Instance.GetTexture(
				SingletonGameObject<HomeCollectionManager>.Instance.GetImagePathForIngamePromoButton() + _ingamePromoButton.image, 
				SingletonGameObject<HomeCollectionManager>.Instance.GetImagesVersion(), 
				ImageLoadedCallback
			);
		} else {
			// The else branch runs only when a cached texture exists, so the button shows in the
			// same frame.
			ImageLoadedCallback(false, SingletonGameObject<HomeCollectionManager>.Instance.GetIngamePromoTexture());
		}
	}
	
	public void ButtonPushed() {
		// Llamar metodo de java
		AndroidJavaClass up_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject up_currentActivity = up_class.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject up_pkmng = up_currentActivity.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject intent = null;
		try {
			// scheme is used as the package name to look up; any exception from the lookup or from
			// startActivity is logged and ignored.
			intent = up_pkmng.Call<AndroidJavaObject>("getLaunchIntentForPackage", _ingamePromoButton.scheme);
        	up_currentActivity.Call("startActivity", intent);
		
		} catch(Exception e) {
			Debug.Log("Error, Adroid app not installed "+e.Message);
		}
		
        // intent is still null when the lookup found nothing or threw, and in that case the popup
        // opens instead.
        if (intent == null) {
		LaunchOpenPopUpEvent ();
			
		}
	}
	
	public void StartIdleAnimation() {
		// Animations are skipped until a texture has been applied, so a blank button is never
		// animated.
		if (imageDowloaded) {
			_animator.Play(ANIMATION_IDLE);
		}
	}
	
	public void HideButton() {
		if (imageDowloaded) {
			_animator.Play(ANIMATION_HIDE);
			_isHidden = true;
		}
	}
	
	public void ShowButton() {
		if (imageDowloaded) {
			_animator.Play(ANIMATION_SHOW);
			_isHidden = false;
		}
	}
	
	public void SetButtonPosition(IngamePromoButtonPosition position) {
		// For example, TOP_LEFT puts the parent at (-10, -215), and any other position puts it at
		// (88, -205).
		float offsetX = (position == IngamePromoButtonPosition.TOP_LEFT) ? OFFSET_X_HOME : OFFSET_X_ACTIVITY;
		float offsetY = (position == IngamePromoButtonPosition.TOP_LEFT) ? OFFSET_Y_HOME : OFFSET_Y_ACTVITY;
		
		Vector2 finalPosition = new Vector2(offsetX, offsetY);
		parentRect.anchoredPosition = finalPosition;
	}
	
	private void LaunchOpenPopUpEvent() {
		// The popup is activated before ShowPopUp, so it is active when shown.
		popup.gameObject.SetActive(true);
		popup.ShowPopUp();
		AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.BTN,
			SingletonGameObject<HomeCollectionManager>.Instance.AppIdForScheme(_ingamePromoButton.scheme));
	}
	
	private bool ShouldShowIngamePromoButton() {
		bool shouldShowButton = SingletonGameObject<HomeCollectionManager>.Instance.currentConfig.ingamePromoActive
			&& KEY_SCENES.Contains(Application.loadedLevelName);
		
		return shouldShowButton;
	}
	
	public void ImageLoadedCallback(bool error, Texture2D texture) {
		// On error nothing changes: imageDowloaded stays false and the Show, Hide and Idle calls
		// stay inert.
		if (!error) {
			SingletonGameObject<HomeCollectionManager>.Instance.SetIngamePromoTexture(texture);
			buttonImage.mainTexture = texture;
			imageDowloaded = true;
			ShowButton();
		}
	}
	
	public void OpenAppWithUrlSchemeCallback(string response) {
		// bool.Parse accepts only "true" or "false" (case-insensitive) and throws otherwise;
		// "false" means success and opens the popup.
		bool error = bool.Parse(response);
		if (!error) {
			LaunchOpenPopUpEvent();
		}
	}
}
