/*
 * Loads the popup button's image either fresh through the texture loader, when a refresh is due,
 * or from the cached popup texture. A successful load caches and applies the texture, sets
 * imageDowloaded and raises OnImageLoaded. Pressing the button opens url.
 */
using UnityEngine;

public class PopupPromoButton : MonoBehaviour 
{

	public delegate void OnImageLoad();
	public event OnImageLoad OnImageLoaded;

	public string url;
	public bool imageDowloaded = false;
	public UITexture buttonImage;
	

	public void LoadButtonImage (string imageUrl) 
	{
		// Only the refresh flag decides here, so a missing cache sends a null texture to the
		// callback.
		if (SingletonGameObject<HomeCollectionManager>.Instance.ShouldRefreshIngamePromoTextures()) {
			SingletonGameObject<Texture2DLoaderManager>.Instance.GetTexture(
				imageUrl, 
				SingletonGameObject<HomeCollectionManager>.Instance.GetImagesVersion(), 
				ImageLoadedCallback
			);
		} else {
			ImageLoadedCallback(false, SingletonGameObject<HomeCollectionManager>.Instance.GetIngamePopupTexture());
		}
	}

	public void ButtonPushed()
	{
		Application.OpenURL(url);
	}
	
	public void ImageLoadedCallback(bool error, Texture2D texture) {
		// The null check covers the cached route; without a texture the flag stays false and no
		// event fires.
		if (!error && texture != null) {
			SingletonGameObject<HomeCollectionManager>.Instance.SetIngamePopupTexture(texture);
			buttonImage.mainTexture = texture;
			imageDowloaded = true;
			SendOnImageLoaded();
		}
	}

	public void SendOnImageLoaded()
	{
		if(OnImageLoaded != null)
			OnImageLoaded();
	}
}
