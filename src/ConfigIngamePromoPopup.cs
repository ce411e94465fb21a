/*
 * Shows an in-game promo popup. LoadPopUp gets the promo button data from HomeCollectionManager,
 * passes its url to popupButton, hooks ShowPopUp to the button's OnImageLoaded event and then
 * starts the image load. The Show animation therefore plays when that event fires. HidePopUp plays
 * Hide, and HideAnimationFinished deactivates the GameObject.
 */
using UnityEngine;

public class ConfigIngamePromoPopup : MonoBehaviour {
	
	private const string SHOW_ANIM = "Show";
	private const string HIDE_ANIM = "Hide";
	
	public GameObject fillBlack;
	
	public PopupPromoButton popupButton;
	
	public Animator animator;
	
	private IngamePromoButton _ingamePromoButton;
	
	private bool _imageLoaded;
	
	void Update ()
	{
		if (!_imageLoaded)
		{ 
			if (popupButton.imageDowloaded)
			{ 
				_imageLoaded = true;
			}
		}
	}
	
	void OnDestroy()
	{
		popupButton.OnImageLoaded -= ShowPopUp;
	}

	public void LoadPopUp()
	{
		_ingamePromoButton = SingletonGameObject<HomeCollectionManager>.Instance.GetIngamePromoButton();
		// Subscribed before LoadButtonImage starts, so a load that completes at once still reaches
		// ShowPopUp; OnDestroy removes this handler.
		popupButton.OnImageLoaded += ShowPopUp;
		popupButton.url = _ingamePromoButton.url;
		popupButton.LoadButtonImage(SingletonGameObject<HomeCollectionManager>.Instance.GetImagePathForIngamePromoPopUp() + _ingamePromoButton.popUpImage);
	}
	
	public void ShowPopUp()
	{
		animator.Play(SHOW_ANIM);
	}
	
	public void HidePopUp()
	{
		animator.Play(HIDE_ANIM);
	}
	
	public void HideAnimationFinished()
	{
		this.gameObject.SetActive(false);
	}
}
