/*
 * Loads the special promo pop-up that the home collection manager supplies and shows it once its
 * image is ready, logging view and ignore events to analytics. LoadPopUp stores the pop-up data
 * and requests its image. ImageLoadedCallback activates the object and hands the url, scheme and
 * texture to the button. The button's OnImageLoaded event then calls ShowPopUp. ShowPopUp and
 * HidePopUp read the stored pop-up's scheme, so LoadPopUp must have found a pop-up before either
 * runs.
 */
using UnityEngine;

public class ConfigSpecialPromoPopUp : MonoBehaviour
{
	private const string SHOW_ANIM = "Show";
	private const string HIDE_ANIM = "Hide";
	public GameObject fillBlack;
	public SpecialPromoButton popupButton;
	public Animator animator;
	
	/// <summary>
	/// Set only by LoadPopUp and may stay null when the manager has no pop-up.
	/// </summary>
	private SpecialPromoPopUp _specialPromoPopUp;
	
	void OnDestroy()
	{
		// Removes the handler that ImageLoadedCallback adds, so the button stops calling into this
		// destroyed component.
		popupButton.OnImageLoaded -= ShowPopUp;
	}
	
	public void LoadPopUp()
	{
		this._specialPromoPopUp = SingletonGameObject<HomeCollectionManager>.Instance.GetSpecialPromoPopUp();
		// With no pop-up, nothing is downloaded and the object keeps its current active state.
		if (this._specialPromoPopUp != null)
		{
			// The image URL is the special pop-up folder path followed by the pop-up's image file
			// name.
			SingletonGameObject<Texture2DLoaderManager>.Instance.GetTexture(SingletonGameObject<HomeCollectionManager>.Instance.GetImagePathForSpecialPromoPopUp() + this._specialPromoPopUp.image, SingletonGameObject<HomeCollectionManager>.Instance.GetImagesVersion(), new Texture2DLoaderManager.OnDownloadTextureFinished(ImageLoadedCallback));
		}
	}
	
	public void ShowPopUp()
	{
		animator.Play(SHOW_ANIM);
		AnalyticsManager.GetInstance().TrackNavigationSpecialPopUp(AnalyticsNavigationType.CrossPopUp, AnalyticsSpecialPopUpAction.VIEW, SingletonGameObject<HomeCollectionManager>.Instance.AppIdForScheme(this._specialPromoPopUp.scheme));
	}
	
	public void HidePopUp()
	{
		animator.Play(HIDE_ANIM);
		AnalyticsManager.GetInstance().TrackNavigationSpecialPopUp(AnalyticsNavigationType.CrossPopUp, AnalyticsSpecialPopUpAction.IGNORE, SingletonGameObject<HomeCollectionManager>.Instance.AppIdForScheme(this._specialPromoPopUp.scheme));
	}

	public void HideAnimationFinished() 
	{
		// HidePopUp only plays the Hide animation, so the object stays active until this
		// deactivates it.
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A failed download leaves the pop-up inactive and the loaded flag unset. Once it is loaded,
	/// the answers to the requests that UIRootScene1.Update queued meanwhile are ignored.
	/// </summary>
	public void ImageLoadedCallback(bool error, Texture2D texture)
	{
		if (!error && !SingletonGameObject<HomeCollectionManager>.Instance.IsSpecialPopUpLoaded())
		{
			SingletonGameObject<HomeCollectionManager>.Instance.SetSpecialPopUpLoaded(true);
			this.gameObject.SetActive(true);
			
			// Showing waits for the button to report its image, so the pop-up never animates in
			// before its picture is set.
			popupButton.OnImageLoaded += ShowPopUp;
			popupButton.url = this._specialPromoPopUp.url;
			popupButton.scheme = this._specialPromoPopUp.scheme;
			popupButton.LoadButtonImage(texture);
		}
	}
}
