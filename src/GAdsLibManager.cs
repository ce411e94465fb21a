/*
 * Static facade the game calls for ads. Every ad method logs a tag and forwards to
 * GAdsLibBindingAndroid, which only acts on Android. LogFlurryEvent instead validates its input
 * and goes to the iOS binding. The AdPosition and AdSize enums defined here are shared by both
 * bindings, and their int values reach iOS native code unchanged. A lazily created instance holds
 * a settable config URL alongside serialized per-platform URL fields.
 */
using UnityEngine;

public class GAdsLibManager : MonoBehaviour {
	
	/// <summary>
	/// Values are grouped in tens by row: top in the 0s, bottom in the 10s, centre in the 20s, with
	/// the column in the units digit. The iOS binding sends them as raw ints, so renumbering
	/// changes what native code receives.
	/// </summary>
	public enum AdPosition {  
		Top         = 0,
		TopLeft     = 1,
		TopRight    = 2,
		
		Bottom      = 10,
		BottomLeft  = 11,
		BottomRight = 12,
		
		Center      = 20,
		CenterLeft  = 21,
		CenterRight = 22,
		
		Default	    = 99
	};     
		
	/// <summary>
	/// Both bindings cast these to int, and the iOS one sends that int to native code, so the
	/// values 0 to 4 must keep their meaning.
	/// </summary>
	public enum AdSize {
		iPhonePortrait  = 0,
		iPhoneLandscape = 1,
		iPadPortrait    = 2,
		iPadLandscape   = 3,
		Android         = 4
	};
	
	private static GAdsLibManager _instance;
	
    private string configUrl;
    public string configUrlIphone;
	public string configUrlIpad;
    public string configUrlAndroid;
	public string configUrlAmazon;
    
	/// <summary>
	/// The private constructor prevents construction from outside; GetInstance creates the object
	/// with new rather than AddComponent, so it is never attached to a GameObject, and Unity's ==
	/// null holds for it: the check is on the reference.
	/// </summary>
	private GAdsLibManager() {
		Init();
	}
		
	/// <summary>
	/// Creates the instance on first access and returns the same one afterwards. There is no
	/// locking, so concurrent first calls from several threads could each create one.
	/// </summary>
	private static GAdsLibManager GetInstance() {
		if((object)_instance == null) {
			_instance = new GAdsLibManager ();
		}
		return _instance;
	}
		
	private void Init() {
	}
	
	public static void LoadAdsConfig(string configUrl) {
		Debug.Log ("[GAdsLibManager] Configuring ads in Android with URL: " + configUrl); 
		GAdsLibBindingAndroid.LoadAdsConfig(configUrl);
	}
	
	
	public static void LoadAds(string jsonString) {
		GAdsLibBindingAndroid.LoadAds(jsonString);
	}
	

	public static void LoadAdsTest(string jsonString) {
		GAdsLibBindingAndroid.LoadAdsTest(jsonString);
	}
	
	
	public static void StartServingAds(AdPosition bannerPosition, AdSize bannerSize, bool _universal) {
		GAdsLibBindingAndroid.StartServingAds(bannerPosition, bannerSize, _universal);
	}

	
	public static void StartServingAds(int x, int y, AdSize bannerSize, bool _universal) {
		GAdsLibBindingAndroid.StartServingAds(x, y, bannerSize, _universal);
	}

	public static void StopServingAds() {
		GAdsLibBindingAndroid.StopServingAds();
	}

	public static void ShowInterstitial() {
		Debug.Log ("[GAdsLibManager] Showing interstitial");	
		GAdsLibBindingAndroid.ShowInterstitial();
	}
	
	public static void ShowInterstitial(string gameObjectName) {
		Debug.Log ("[GAdsLibManager] Showing interstitial with feedback");	
		GAdsLibBindingAndroid.ShowInterstitial(gameObjectName);
	}
	
	public static void CacheInterstitial() {
		Debug.Log ("[GAdsLibManager] Cache interstitial");	
		GAdsLibBindingAndroid.CacheInterstitial();
	}
	
	public static void CacheInterstitial(string gameObjectName) {
		Debug.Log ("[GAdsLibManager] Cache interstitial with feedback");	
		GAdsLibBindingAndroid.CacheInterstitial();
		
	}
	
	/// <summary>
	/// Returns false on every platform except Android, because the Android binding defaults to
	/// false.
	/// </summary>
	public static bool IsInterstitialCached() {
		return GAdsLibBindingAndroid.IsInterstitialCached();
	}
	
	public static void ShowCachedInterstitial() {
		Debug.Log ("[GAdsLibManager] Show cached interstitial");	
		GAdsLibBindingAndroid.ShowCachedInterstitial();
	}
	
	public static void ShowCachedInterstitial(string gameObjectName) {
		Debug.Log ("[GAdsLibManager] Show cached interstitial with feedback");	
		GAdsLibBindingAndroid.ShowCachedInterstitial(gameObjectName);
	}
	
	public static GAdsLibManager Instance {
		get {
			return GetInstance ();
		}
	}

	
	/// <summary>
	/// This is an instance property, so it is reached through Instance rather than statically; each
	/// set logs the new value.
	/// </summary>
	public string ConfigUrl {
		get {
			return configUrl;
		}
		set {
			Debug.Log ("[GAdsLibManager] Setting custom URL to: " + value);
			configUrl = value;
		}
	}

    /// <summary>
    /// Null or empty names stop here with an error log and never reach native code. Any other name
    /// goes to the iOS binding, which forwards it only on iPhone.
    /// </summary>
    public static void LogFlurryEvent(string flurryEvent)
    {
        if (string.IsNullOrEmpty(flurryEvent))
        {
            Debug.LogError("[GAdsLibManager] Flurry event null or empty");
            return;
        }

        GAdsLibBinding.LogFlurryEvent(flurryEvent);
    }
}
