/*
 * Promo button that shows a downloaded image and, when pressed, launches the promoted app or falls
 * back to its URL. LoadButtonImage sets the texture, marks it downloaded and raises OnImageLoaded.
 * ButtonPushed logs the click to analytics and then opens the app through the Android package
 * manager.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class SpecialPromoButton : MonoBehaviour
{
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_OpenAppWithUrlScheme(string closedMethod, string urlScheme);

	public delegate void OnImageLoad();
	public event OnImageLoad OnImageLoaded;

	public string url;
	public string scheme;
	public bool imageDowloaded = false;
	public UITexture buttonImage;

	public void LoadButtonImage(Texture2D texture)
	{
		buttonImage.mainTexture = texture;
		imageDowloaded = true;
		SendOnImageLoaded();
	}
	
	public void ButtonPushed()
	{
		AnalyticsManager.GetInstance().TrackNavigationSpecialPopUp(AnalyticsNavigationType.CrossPopUp, AnalyticsSpecialPopUpAction.CLICK, SingletonGameObject<HomeCollectionManager>.Instance.AppIdForScheme(scheme));
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;

		// launchIntent stays null if the package has no launch intent or the lookup throws, and
		// then the URL opens. An exception from startActivity after a non-null intent is only
		// logged.
		try {
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", scheme);
			currentActivity.Call("startActivity", launchIntent);
		} catch (Exception ex) {
			Debug.Log ("Error, Adroid app not installed " + ex.Message);
		}

		if(launchIntent == null)
		{
			Application.OpenURL(url);
		}
	}

	public void OpenAppWithUrlSchemeCallback(string response)
	{
		// The response must be boolean text or bool.Parse throws; false opens the URL.
		bool isInstalled = bool.Parse(response);
		if(!isInstalled)
		{
			Application.OpenURL(url);
		}
	}

	public void SendOnImageLoaded()
	{
		if(OnImageLoaded != null)
		{
			OnImageLoaded();
		}
	}
}
