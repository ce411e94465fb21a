using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a home collection button with a main image and an optional promotion image, turning each
/// downloaded texture into a centred sprite. When pressed, it tries to launch the app whose package
/// name is held in scheme and opens url if no launch intent is obtained.
/// </summary>
public class HomeCollectionButton : MonoBehaviour
{
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);
	
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_OpenAppWithUrlScheme(string closedMethod, string urlScheme);
	
	public HomeCollectionButtonType type;
	public string url;
	public string scheme;
	/// <summary>
	/// Set only after the main image sprite has been created.
	/// </summary>
	public bool imageDowloaded;
	
	public Image buttonImage;
	public Image promotionImage;
	
	public GameObject spin;

	private Rect _rect;
	private Vector2 _pivot;

	public void LoadButtonImage(string imageUrl)
	{
		SingletonGameObject<Texture2DLoaderManager>.Instance.GetTexture(imageUrl, SingletonGameObject<HomeCollectionManager>.Instance.GetImagesVersion(), new Texture2DLoaderManager.OnDownloadTextureFinished(ImageLoadedCallback));
	}

	public void LoadPromotionImage(string promoImageUrl)
	{		
		SingletonGameObject<RemoteTextureManager>.Instance.LoadTexture(promoImageUrl, PromoImageLoadedCallback);
	}

	public void ButtonPushed()
	{
			AndroidJavaClass jc = new  AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        
			AndroidJavaObject packageManager = jo.Call<AndroidJavaObject>("getPackageManager");  
			AndroidJavaObject launcher = null;  
				
			try {
				// getLaunchIntentForPackage can return null for an app that is not installed.
				// Starting a null intent then throws, the exception is caught, launcher stays null
				// and the check below opens the url.
				launcher = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", scheme);  
	       		jo.Call("startActivity", launcher); 
			} catch(Exception e) {
				Debug.Log("Error, Adroid app not installed " + e.Message);
			}
	        if (launcher == null) { 
	            Application.OpenURL(url);  
	        }
	}
	
	public void ImageLoadedCallback(bool error, Texture2D texture) 
	{	
		// On failure the spinner stays visible and imageDowloaded stays false.
		if (!error && texture != null)
		{
			spin.SetActive(false);
			
			// The rect covers the whole texture, e.g. 256x128 gives Rect(0,0,256,128), with the
			// pivot in the centre.
			_rect = new Rect(0, 0, texture.width, texture.height);
			_pivot = new Vector2 (0.5f, 0.5f);
			buttonImage.sprite = Sprite.Create(texture, _rect, _pivot);
			imageDowloaded = true;
		}
	}
	
	public void PromoImageLoadedCallback(Texture2D texture, bool error)
	{
		if (!error)
		{
			// The promotion image is enabled only after a successful load.
			promotionImage.enabled = true;
			_rect = new Rect(0, 0, texture.width, texture.height);
			_pivot = new Vector2 (0.5f, 0.5f);
			promotionImage.sprite = Sprite.Create(texture, _rect, _pivot);
		}
	}
	
	public void OpenAppWithUrlSchemeCallback(string response) 
	{
		// bool.Parse accepts "true" or "false" in any letter case and throws for any other reply.
		bool appOpen = bool.Parse(response);
		
		if (!appOpen)
		{
			Application.OpenURL(url);
		}
	}
}
