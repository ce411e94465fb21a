/*
 * Android counterpart of the iOS bindings. Each public method checks that the player runs on
 * Android and then calls a static method on the Java class com.gi.adslibrary.AdsLibBinding through
 * Unity's JNI helpers, usually passing the current Unity activity as the first argument. The
 * helpers build a fresh AndroidJavaClass for the library and for UnityPlayer on every call, so
 * nothing is kept between calls. Preset banner positions become android.view.Gravity flags, read
 * at run time through the nested Gravity class. IsInterstitialCached returns false on any platform
 * except Android.
 */
using UnityEngine;

public class GAdsLibBindingAndroid : MonoBehaviour {
		
	public static void LoadAdsConfig(string configUrl){
		if(Application.platform == RuntimePlatform.Android){
			_loadAdsConfig(configUrl);
		}	
	}
	
	public static void LoadAds(string jsonString){
		if(Application.platform == RuntimePlatform.Android){
			_loadAds(jsonString);
		}	
	}
	
	/// <summary>
	/// Sends the JSON to the library's loadAdsConfigCustom method rather than to loadAds.
	/// </summary>
	public static void LoadAdsTest(string jsonString){
		if(Application.platform == RuntimePlatform.Android){
			_loadAdsConfigCustom(jsonString);
		}
	}
	
	public static void StartServingAds(GAdsLibManager.AdPosition bannerPosition, GAdsLibManager.AdSize bannerSize, bool _universal)
    {
		if(Application.platform == RuntimePlatform.Android){
		
			// Each AdPosition becomes Gravity constants combined with bitwise OR, for example
			// BottomRight gives BOTTOM | RIGHT. The result is a single int the Java side receives
			// in place of a position.
			int gravity = 0;
			
			switch(bannerPosition){
			case GAdsLibManager.AdPosition.Top:
				gravity = Gravity.TOP | Gravity.CENTER;
				break;
			case GAdsLibManager.AdPosition.TopLeft:
				gravity = Gravity.TOP | Gravity.LEFT;
				break;		
			case GAdsLibManager.AdPosition.TopRight:
				gravity = Gravity.TOP | Gravity.RIGHT;
				break;				
			case GAdsLibManager.AdPosition.Bottom:
				gravity = Gravity.BOTTOM | Gravity.CENTER;
				break;
			case GAdsLibManager.AdPosition.BottomLeft:
				gravity = Gravity.BOTTOM | Gravity.LEFT;
				break;		
			case GAdsLibManager.AdPosition.BottomRight:
				gravity = Gravity.BOTTOM | Gravity.RIGHT;
				break;
			case GAdsLibManager.AdPosition.Center:
				gravity = Gravity.CENTER;
				break;
			case GAdsLibManager.AdPosition.CenterLeft:
				gravity = Gravity.CENTER | Gravity.LEFT;
				break;
			case GAdsLibManager.AdPosition.CenterRight:
				gravity = Gravity.CENTER | Gravity.RIGHT;
				break;
			// Default shares its label with the default case. Bottom, Default and any int cast to
			// AdPosition that is not listed all give a bottom-centred banner.
			case GAdsLibManager.AdPosition.Default:
				default:
				gravity = Gravity.BOTTOM | Gravity.CENTER;
				break;
			}
			// The combined gravity takes the bannerPosition slot of the three-argument private
			// overload, which forwards it to Java.
			_startServingAds(gravity, (int)bannerSize, _universal);
		}
	}
	
	public static void StartServingAds(int x, int y, GAdsLibManager.AdSize bannerSize, bool _universal){
		if(Application.platform == RuntimePlatform.Android){
			Debug.Log ("STAR SERVING ADS");
			// This resolves to the four-argument private overload, a separate path from the
			// gravity mapping above.
			_startServingAds(x, y, (int)bannerSize, _universal);
		}
	}
	
	public static void StopServingAds(){
		if(Application.platform == RuntimePlatform.Android){
			_stopServingAds();
		}
	}
	
	public static void ShowInterstitial(){
		if(Application.platform == RuntimePlatform.Android){
			_showInterstitial();
		}
	}
	
	public static void ShowInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.Android){
			_showInterstitial(gameObjectName);
		}
	}

	public static void CacheInterstitial(){
		if(Application.platform == RuntimePlatform.Android){
			_cacheInterstitial();
		}	
	}
	
	public static bool IsInterstitialCached(){
		bool isInterstitialCached = false;
		
		if(Application.platform == RuntimePlatform.Android){
			isInterstitialCached = _isInterstitialCached();
		}

		return isInterstitialCached;
	}
	
	public static void ShowCachedInterstitial(){
		if(Application.platform == RuntimePlatform.Android){
			_showCachedInterstitial();
		}
	}

	public static void ShowCachedInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.Android){
			_showCachedInterstitial(gameObjectName);
		}
	}
	
	/// <summary>
	/// Java's startServingAds receives the activity and the gravity value as its two arguments.
	/// </summary>
	private static void _startServingAds(int bannerPosition, int bannerSize, bool _universal) {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("startServingAds", _context, bannerPosition);
	}
	
	/// <summary>
	/// Invokes Java's startServingAds with the activity as its only argument.
	/// </summary>
	private static void _startServingAds(int x, int y, int bannerSize, bool _universal) {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("startServingAds", _context);
	}
	
	private static void _stopServingAds() {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("stopServingAds", _context);
	}
	
	private static void _showInterstitial() {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("showInterstitial", _context);	
	}
	
	/// <summary>
	/// The GameObject name goes as a second argument, which selects the Java overload that takes a
	/// string.
	/// </summary>
	private static void _showInterstitial(string gameObjectName) {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("showInterstitial", _context, gameObjectName);	
	}
	
	private static void _cacheInterstitial() {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("cacheInterstitial", _context);	
	}
	
	/// <summary>
	/// Unlike the other calls this one passes no activity, and it reads a Java boolean back through
	/// CallStatic&lt;bool&gt;.
	/// </summary>
	private static bool _isInterstitialCached() {
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		bool isCached = _gAdsLibBinding.CallStatic<bool>("isInterstitialCached");

		return isCached;	
	}
	
	private static void _showCachedInterstitial() {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("showCachedInterstitial", _context);	
	}
	
	private static void _showCachedInterstitial(string gameObjectName) {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		_gAdsLibBinding.CallStatic("showCachedInterstitial", _context, gameObjectName);	
	}


	/// <summary>
	/// The JSON string is the only argument; no activity is passed.
	/// </summary>
	private static void _loadAds(string jsonString) {
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		_gAdsLibBinding.CallStatic("loadAds", jsonString);	
	}
		
	private static void _loadAdsConfigCustom(string jsonString) {
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		_gAdsLibBinding.CallStatic("loadAdsConfigCustom", jsonString);	
	}
		
	private static void _loadAdsConfig(string configUrl) {
		AndroidJavaObject _context = GetContext();
		AndroidJavaClass _gAdsLibBinding = GetAdsLibBinding();
		
		bool useCachedIfExist = false;
		// CallStatic boxes both values into its argument array, so Java's loadAdsConfig must
		// accept an activity and a boolean.
		_gAdsLibBinding.CallStatic("loadAdsConfig", _context, useCachedIfExist);	
	}
	
	/// <summary>
	/// Wraps the library class by its fully qualified name, so that class must be present in the
	/// Android build. A new wrapper is created on each call.
	/// </summary>
	private static AndroidJavaClass GetAdsLibBinding(){
		AndroidJavaClass gAdsLibBinding = new AndroidJavaClass("com.gi.adslibrary.AdsLibBinding");
		return gAdsLibBinding;
	}
	
	/// <summary>
	/// Reads the static currentActivity field of Unity's player class to get the running Activity
	/// that the library calls receive.
	/// </summary>
	private static AndroidJavaObject GetContext()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	    return context;
	}
	
	/// <summary>
	/// Exposes android.view.Gravity constants by field name. Each property access reads the value
	/// from the platform again, with no caching.
	/// </summary>
	public class Gravity {
		public static int TOP {
			get {
				return GetGravity ("TOP");
			}
		}

		public static int BOTTOM {
			get {
				return GetGravity ("BOTTOM");
			}
		}

		public static int LEFT {
			get {
				return GetGravity ("LEFT");
			}
		}
	
		public static int RIGHT {
			get {
				return GetGravity ("RIGHT");
			}
		}
			
		public static int CENTER {
			get {
				return GetGravity ("CENTER");
			}
		}
	
		/// <summary>
		/// Off Android this returns 0, so every property and every combined gravity is 0 there.
		/// StartServingAds only reads them inside its own Android check.
		/// </summary>
		private static int GetGravity(string gravityName) {
			int gravity = 0;
			
			if (Application.platform == RuntimePlatform.Android) {
				AndroidJavaClass gravityClass = new AndroidJavaClass ("android.view.Gravity");
				gravity = gravityClass.GetStatic<int>(gravityName);
			}
			
			return gravity;
		}	
	}	
}
