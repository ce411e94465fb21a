/*
 * Static wrappers over native iOS functions bound with DllImport("__Internal"). Each public method
 * forwards its arguments only when the player runs on iPhone and does nothing on other platforms,
 * so callers need no platform check of their own. Enum arguments are cast to int before crossing
 * into native code. Overloads that take a GameObject name hand it to the matching native
 * "WithCallBack" function. IsInterstitialCached reports false on every platform except iOS.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GAdsLibBinding : MonoBehaviour {	
	
	/// <summary>
	/// The "__Internal" library name resolves to symbols linked into the iOS build itself, so these
	/// externs can only be reached there; that is why every wrapper checks the platform first.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _startServingAdsWithPosition(int bannerPosition, int bannerSize, bool _universal);

	[DllImport ("__Internal")]
	private static extern void _startServingAds(int x, int y, int bannerSize, bool _universal);
		
	[DllImport ("__Internal")]
	private static extern void _stopServingAds();
	
	[DllImport ("__Internal")]
	private static extern void _showIntersital();
	
	[DllImport ("__Internal")]
	private static extern void _showIntersitalWithCallBack(string gameObjectName);	
	
	[DllImport ("__Internal")]
	private static extern void _cacheIntersital();
	
	[DllImport ("__Internal")]
	private static extern void _cacheIntersitalWithCallBack(string gameObjectName);
	
	[DllImport ("__Internal")]
	private static extern bool _isInterstitialCached();
	
	[DllImport ("__Internal")]
	private static extern void _showCachedIntersital();
	
	[DllImport ("__Internal")]
	private static extern void _showCachedIntersitalWithCallBack(string gameObjectName);
	
	[DllImport ("__Internal")]
	private static extern void _logFlurryEvent(string gameObjectName);
	
	public static void LoadAdsConfig(string configUrl){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_loadAdsConfig(configUrl);
		}	
	}
		
	public static void LoadAds(string jsonString){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_loadAds(jsonString);
		}	
	}	
	
	/// <summary>
	/// Both enums cross as their underlying ints, for example BottomRight as 12 and iPadLandscape
	/// as 3, so the native side must use the same numbering as GAdsLibManager's enums.
	/// </summary>
	public static void StartServingAds(GAdsLibManager.AdPosition bannerPosition, GAdsLibManager.AdSize bannerSize, bool _universal){
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _startServingAdsWithPosition((int)bannerPosition, (int)bannerSize, _universal);
        }
	}
		
	/// <summary>
	/// This overload places the banner at explicit x, y coordinates instead of at a preset
	/// position.
	/// </summary>
	public static void StartServingAds(int x, int y, GAdsLibManager.AdSize bannerSize, bool _universal){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_startServingAds(x, y, (int)bannerSize, _universal);
		}
	}

	public static void StopServingAds(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_stopServingAds();
		}
	}
	
	public static void ShowInterstitial(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_showIntersital();
		}
	}

	/// <summary>
	/// The name goes to the native callback variant, so native code can address that GameObject by
	/// name.
	/// </summary>
	public static void ShowInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_showIntersitalWithCallBack(gameObjectName);
		}	
	}
	
	public static void CacheInterstitial(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_cacheIntersital();
		}	
	}
	
	public static void CacheInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_cacheIntersitalWithCallBack(gameObjectName);
		}	
	}
	
	/// <summary>
	/// Starts as false so every platform except iOS reports that no interstitial is cached.
	/// </summary>
	public static bool IsInterstitialCached(){
		bool isInterstitialCached = false;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			isInterstitialCached = _isInterstitialCached();
		}
		
		return isInterstitialCached;
	}
	
	public static void ShowCachedInterstitial(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_showCachedIntersital();
		}	
	}
	
	public static void ShowCachedInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_showCachedIntersitalWithCallBack(gameObjectName);
		}
	}
	
	private static void _loadAds(string jsonString) {
	}
	
	private static void _loadAdsConfig(string configUrl) {
	}

    /// <summary>
    /// GAdsLibManager routes event logging to this iOS binding even though it sends all ad calls to
    /// Android; the check makes this a no-op on other platforms.
    /// </summary>
    public static void LogFlurryEvent(string flurryEvent)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _logFlurryEvent(flurryEvent);
        }
    }
}
