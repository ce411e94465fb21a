/*
 * Downloads a remote ads configuration and uses it to decide when interstitials appear. Configure
 * waits up to ten seconds for the download, reads the timing values and the list of excluded
 * scenes, then caches an interstitial. checkAdsIntersital counts eligible scene changes. Once
 * enough scenes have passed and enough real time has gone by since the last ad, it schedules
 * showCacheIntersital after timeToShowAds seconds. That method records the time, shows the cached
 * ad and caches the next one. No ad calls are made once the all-items purchase is owned, except
 * for hiding the banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using LitJson;


#region ManagerAdvertisements
public class ManagerAdvertisements : SingletonGameObject<ManagerAdvertisements> {
	private const string Url_Ads = "http://ads-config.example/MNB2/adsConfiguration_Android.json";
	
	/// <summary>
	/// These are keys in the downloaded JSON, which is read as a flat string-to-string dictionary.
	/// </summary>
	private const string Param_timeToShowAds = "timeToShowAds";
	private const string Param_numberOfScenesBetweenAds = "numberOfScenesBetweenAds";
	private const string Param_timeBetweenAds = "timeBetweenAds";

	/// <summary>
	/// An interstitialIn key whose value is exactly "false" adds its scene to scenesThatNotShowAds.
	/// </summary>
	private const string Param_interstitialInSplash = "interstitialInSplash";
	private const string Param_interstitialInHome = "interstitialInHome";
	private const string Param_interstitialInMommyMedicalCare = "interstitialInMommyMedicalCare";
	private const string Param_interstitialInActivitiesMommy = "interstitialInActivitiesMommy";
	private const string Param_interstitialInMaternityDressUp = "interstitialInMaternityDressUp";
    private const string Param_interstitialInBabyCare = "interstitialInBabyCare";
	private const string Param_interstitialInDressUp = "interstitialInDressUp";
	private const string Param_interstitialInBabyShower = "interstitialInBabyShower";
	private const string Param_interstitialInKnit = "interstitialInKnit";
	
	private const int IPAD_BANNER_WIDTH = 728;
	private const int IPAD_BANNER_HEIGHT = 90;
	private const int IPHONE_BANNER_WIDTH = 320;
	private const int IPHONE_BANNER_HEIGHT = 50;
		
	/*--private attrs--*/
	private float timeToShowAds;
	private float timeBetweenAds;
	/// <summary>
	/// Until the config arrives these are 0, so before the first ad every non-excluded scene change
	/// passes the check (1 &gt;= 0 and 0 &gt;= 0).
	/// </summary>
	private int numberOfScenesBetweenAds;
	private bool showingBanner;
	
	private int currentScenesBetweenAds;
	
    private bool activateInterstitial = false;

	/// <summary>
	/// Together with timeMarkLastAd, this lets obtainTimeFromLastAd tell whether any interstitial
	/// has been shown yet.
	/// </summary>
	private bool firstInterstitialLaunched;
	private float timeMarkLastAd;
 	[DllImport ("__Internal")]
    private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);
	
 	[DllImport ("__Internal")]
    private static extern void UtilIOSPlugin_GetDeviceScreenSize(string closedMethod);

	/// <summary>
	/// These scene ids never trigger or count toward an interstitial; the list is rebuilt on each
	/// config parse.
	/// </summary>
	private List<int> scenesThatNotShowAds = new List<int>();
	
	public void init()
	{
		// The coroutine is started by name, so renaming Configure would break this call.
		StartCoroutine("Configure");
	}
	
	public void checkAdsBanner(int scene)
	{
		// The banner is hidden for every scene; the scene argument is not read.
		hideAdsBanner();
	}
	
	public void checkAdsIntersital(int scene)
	{
		// Excluded scenes return here, before the counter increments, so they do not count toward
		// the gap.
		if (scenesThatNotShowAds.Contains(scene))
			return;
		currentScenesBetweenAds++;
		// For example, with 3 scenes and 60 s, the third counted scene change triggers an ad only
		// if 60 s have passed since the last shown ad; otherwise the counter keeps climbing.
		if (currentScenesBetweenAds >= numberOfScenesBetweenAds && obtainTimeFromLastAd() >= timeBetweenAds) {
			// The counter resets when the ad is scheduled, not when it actually appears.
			currentScenesBetweenAds = 0;
			intersitialWithDelay();
		}
	}
	
	IEnumerator Configure()
	{
    	// The current file time is appended as a query value so each request URL differs.
    	string url = Url_Ads + "?NoCache=" + System.DateTime.Now.ToFileTime();
        WWW www = new WWW(url);
		
		Debug.Log("URL "+url);
		
        // Tiempo maximo que esperamos a que responda el server
        float elapsedTime = 0.0f;

        // -- Esperamos a que la descarga acabe
        while (!www.isDone) {
            elapsedTime += Time.deltaTime;
            // Elapsed time is summed from frame deltas, so the wait stops after roughly 10 s of
            // frames even if the download is unfinished.
            if (elapsedTime >= 10.0f)
                break;
            yield return null;
        }

        // -- Devolvemos respuesta
        string response = string.Empty;
        // A timeout or a download error leaves response as the empty string.
        if (!www.isDone || !string.IsNullOrEmpty(www.error)) {
            Debug.LogError(string.Format("Fail Whale!\n{0}", www.error));
        } else {        
            Debug.Log("Correct Remote File!");
            response = www.text;
        }
		
		// Parsing and caching run whether or not the download succeeded.
		Dictionary<string, string> adsConf = JsonMapper.ToObject<Dictionary<string, string>>( response );
		parseJsonAdsConf( adsConf );
		cacheIntersital();
	}
	
	/// <summary>
	/// Keys absent from the config keep their previous values; a present but non-numeric value
	/// throws in Parse. Decimals are read with a dot on every device.
	/// </summary>
	private void parseJsonAdsConf( Dictionary< string, string > adsConf )
	{
		if ( adsConf == null )
			return;
		
		string value;
		if ( adsConf.TryGetValue( Param_timeToShowAds, out value ) ) { 
			timeToShowAds = float.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
		}
		
		if ( adsConf.TryGetValue( Param_numberOfScenesBetweenAds, out value ) ) { 
			numberOfScenesBetweenAds = int.Parse( value );
		}
		
		if ( adsConf.TryGetValue( Param_timeBetweenAds, out value ) ) { 
			timeBetweenAds = float.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
		}
		
		parseScenesThatNotShowAds( adsConf );
	}
	
	private void parseScenesThatNotShowAds( Dictionary< string, string > adsConf )
	{
		if ( adsConf == null )
			return;

		// Clearing first lets a later config re-enable a scene that an earlier one excluded.
		scenesThatNotShowAds.Clear();
		
		string value;
		// Only the exact lowercase "false" excludes a scene; a missing key or any other value
		// leaves it enabled.
		if ( adsConf.TryGetValue( Param_interstitialInSplash, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_SPLASH );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInHome, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_HOME );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInMommyMedicalCare, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( 1 ); //ESTA ESCENA AHORA ES INDIFERENTE force a 1 para que SIEMPRE muestre intersicial
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInActivitiesMommy, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_ACTIVITIES_MOMMY );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInMaternityDressUp, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_MATERNITY_DRESS_UP );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInBabyCare, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_BABY_CARE );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInDressUp, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_DRESS_UP );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInBabyShower, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_BABY_SHOWER );
		}
		
		if ( adsConf.TryGetValue( Param_interstitialInKnit, out value ) && value == "false" ) { 
			scenesThatNotShowAds.Add( ScenesConstants.SCENE_KNIT );
		}
	}
	
	//LOS INTERSITIALS YA NO SE USAN
	//TEMAS DESCARGA IMAGEN INTERSICIAL
	
	private void downLoadInterstitialImage()
	{
	}
	
	private void remoteTextureCallback(Texture2D texture, bool isError)
	{
		if (!isError) {
			
		}
	}
	
	private void showAdsBanner ()
	{
		// No banner is served once the all-items purchase is owned.
		if(!UIManager.HasBought(UIManager.inAppIDAll)){
			GAdsLibManager.AdSize adSize = GAdsLibManager.AdSize.Android;
			GAdsLibManager.AdPosition adPos = GAdsLibManager.AdPosition.Bottom;
			
			GAdsLibManager.StartServingAds(adPos, adSize, false);
			showingBanner = true;
		}
	}
	
	public void hideAdsBanner ()
	{
		// Serving stops unconditionally, whether or not a banner is showing.
		GAdsLibManager.StopServingAds();
		showingBanner = false;
	}
	
	private void showIntersital () 
	{
		Debug.Log("**** showIntersital ");
		if(!UIManager.HasBought(UIManager.inAppIDAll)) {
			GAdsLibManager.ShowInterstitial();
		}
	}
	
	private void cacheIntersital ()
	{
		Debug.Log("**** cacheIntersital ");
		if(!UIManager.HasBought(UIManager.inAppIDAll)) {
			GAdsLibManager.CacheInterstitial();
		}
	}
	
	private void showCacheIntersital() 
	{
		if(!UIManager.HasBought(UIManager.inAppIDAll)) {
			if (!firstInterstitialLaunched) {
				firstInterstitialLaunched = true;	
			}
			
			AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.AD,null);
			
			// The time is marked before showing, so obtainTimeFromLastAd measures from this call.
			timeMarkLastAd = Time.realtimeSinceStartup;
			
			GAdsLibManager.ShowCachedInterstitial();
			
			Debug.Log("++++++++++++++++++------------+++++++++++++++IMPRIME UN INTERSITIAL ");
			
			// The next interstitial is cached right after one is shown, so the following trigger
			// has one ready.
			cacheIntersital();
		}
	}
	
	private void intersitialWithDelay() {
		// Invoke looks the method up by name. The purchase check runs again when the delay ends,
		// so buying in between suppresses the ad.
		Invoke("showCacheIntersital", this.timeToShowAds);
	}
	
	private float obtainTimeFromLastAd()
	{
		float returnTime;
		
		// Before any ad has been shown, this returns timeBetweenAds itself, so the time condition
		// in checkAdsIntersital always passes.
		if (!firstInterstitialLaunched) {
			
			returnTime = timeBetweenAds;
			
		} else {
			
			returnTime = Time.realtimeSinceStartup - timeMarkLastAd;
			
		}
		
		return returnTime;
	}
}
#endregion
