/*
 * Picks which cross-promotion apps to show on a home screen from a JSON config, preferring apps
 * the device does not have installed. Start calls Initialize, which reads the bundled config for
 * the Android platform plus an A/B suffix and then downloads a server copy. When the download
 * arrives it is imported, currentConfig is re-read, and the device time zone from a Java plugin
 * decides whether the soft-launch variant applies. That decision drives FillButtonList,
 * LoadIngamePromoButton and LoadSpecialPromoPopUp, which check each candidate package with the
 * Android package manager and feed the Assign methods that build the shared lists and picks. Other
 * screens read the results through the getters, and loading a different scene clears the lists and
 * repeats the load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class HomeCollectionManager : SingletonGameObject<HomeCollectionManager>
{
	private const string CONFIG_ANDROID = "Android";
	private const string CONFIG_IPAD = "Ipad";
	private const string CONFIG_IPHONE = "Iphone";
	private const string JSON_NAME = "homeCollectionConfig.json";
	private const string SERVER_URL = "https://cdn.example/HomeCollection/MNB2";
	/// <summary>
	/// Separates the scheme from the true/false text in the responses parsed by the CanOpenUrl
	/// callbacks.
	/// </summary>
	private const string SPLIT_SEPARATOR = "@_@";
	private const float TIME_OUT = 10f;

	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_CanOpenUrl (string closedMethod, string urlScheme);
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_GetDeviceTimeZone (string closedMethod);

	/// <summary>
	/// Candidate layout prefabs, one list for each button count from 2 to 9; GetFinalTemplate picks
	/// the list that matches the configured count.
	/// </summary>
	public List<GameObject> Buttons2Prefabs = new List<GameObject>();
	public List<GameObject> Buttons3Prefabs = new List<GameObject>();
	public List<GameObject> Buttons4Prefabs = new List<GameObject>();
	public List<GameObject> Buttons5Prefabs = new List<GameObject>();
	public List<GameObject> Buttons6Prefabs = new List<GameObject>();
	public List<GameObject> Buttons7Prefabs = new List<GameObject>();
	public List<GameObject> Buttons8Prefabs = new List<GameObject>();
	public List<GameObject> Buttons9Prefabs = new List<GameObject>();

	public HomeCollectionConfigAsset localConfig;
	/// <summary>
	/// Platform entry in effect, taken from localConfig by GetLocalConfig; most methods dereference
	/// it without a null check, so it must be set before they run.
	/// </summary>
	public HomeCollectionConfigItem currentConfig;

	private IngamePromoButton _ingamePromoButton;
	/// <summary>
	/// Button chosen on the previous LoadIngamePromoButton pass, kept only so
	/// ShouldRefreshIngamePromoTextures can compare against it.
	/// </summary>
	private IngamePromoButton _lastIngamePromoButton;
	/// <summary>
	/// Slots still free in _finalButtons during a fill; starts at the configured count and drops by
	/// one for each uninstalled app added.
	/// </summary>
	private int _remainingButtons;
	private bool _ingameButtonFound;
	/// <summary>
	/// Set only in GetDeviceTimeZoneCallback; until then it is false, so every soft-launch switch
	/// reads the regular config arrays.
	/// </summary>
	private bool _isSoftLaunch;
	private bool _ready;
	private List<HCConfigButton> _finalButtons = new List<HCConfigButton>();
	private List<HCConfigButton> _alreadyInstalledButtons = new List<HCConfigButton>();
	/// <summary>
	/// Stays "0" unless the downloaded config supplies a non-empty imagesVersion.
	/// </summary>
	private string _imagesVersion = "0";
	private bool _firstTimeHome = true;
	private string _devicePlatformId;
	private ConfigIngamePromoButton _configIngamePromo;
	private Texture2D _ingamePromoTexture;
	private Texture2D _ingamePopupTexture;
	private SpecialPromoPopUp _specialPromoPopUp;
	private bool _specialPopUpFound;
	private bool _specialPopUpLoaded = false;

	protected virtual void Start()
	{
		if(localConfig == null)
		{
			Debug.LogWarning("[HomeCollectionManager] localConfig == NULL");
		}

		Initialize();
	}

	public void Initialize()
	{
		// A second call does nothing; later reloads happen only through OnLevelWasLoaded.
		if(_ready)
		{
			return;
		}
		
		GetLocalConfig(true);
		GetServerConfig();

		_ready = true;
	}
	
	/// <summary>
	/// Static, so it is shared by every instance; because it starts at 0, a first load of scene 0
	/// does not trigger a reload.
	/// </summary>
	private static int _level = 0;
	
	private void OnLevelWasLoaded(int level)
	{
		if (_level != level) {
			_level = level;
			
			// The Assign methods only append, so both lists are emptied before the reload refills
			// them.
			_finalButtons.Clear ();
			_alreadyInstalledButtons.Clear ();
			
			GetLocalConfig (true);
			GetServerConfig ();
		}
	}

	protected void OnDestroy()
	{
		base.OnDestroy();
		currentConfig = null;
	}

	public string AppIdForScheme(string scheme){
		// Identity mapping; the scheme itself is used as the app id sent to analytics.
		return scheme;
	}

	public List<HCConfigButton> GetFinalButtons()
	{
		return _finalButtons;
	}

	public GameObject GetFinalTemplate()
	{
		GameObject finalObject = null;

		// Reads _isSoftLaunch, so the result depends on whether the time zone callback has run
		// yet.
		int numButtons = (_isSoftLaunch)? currentConfig.softLaunchNumberOfButtons : currentConfig.numberOfButtons;

		// A count outside 2 to 9 matches no case, and the method returns null.
		switch(numButtons)
		{
		case 2:
			finalObject = CheckAvailableTemplate(Buttons2Prefabs);
			break;
			
		case 3:
			finalObject = CheckAvailableTemplate(Buttons3Prefabs);
			break;

		case 4:
			finalObject = CheckAvailableTemplate(Buttons4Prefabs);
			break;

		case 5:
			finalObject = CheckAvailableTemplate(Buttons5Prefabs);
			break;

		case 6:
			finalObject = CheckAvailableTemplate(Buttons6Prefabs);
			break;

		case 7:
			finalObject = CheckAvailableTemplate(Buttons7Prefabs);
			break;

		case 8:
			finalObject = CheckAvailableTemplate(Buttons8Prefabs);
			break;

		case 9:
			finalObject = CheckAvailableTemplate(Buttons9Prefabs);
			break;
		}

		return finalObject;
	}

	public string GetImagePathForButtonType(HomeCollectionButtonType type)
	{
		string imagePath = string.Empty;
		// Types without a case return string.Empty.
		switch (type) 
		{
			case HomeCollectionButtonType.BUTTON_TYPE_1:
				imagePath = localConfig.configList.imagePath1;
				break;
			case HomeCollectionButtonType.BUTTON_TYPE_2:
				imagePath = localConfig.configList.imagePath2;
				break;
			case HomeCollectionButtonType.BUTTON_TYPE_3:
				imagePath = localConfig.configList.imagePath3;
				break;
			case HomeCollectionButtonType.BUTTON_TYPE_4:
			imagePath = localConfig.configList.imagePath4;
			break;
			case HomeCollectionButtonType.BUTTON_TYPE_5:
			imagePath = localConfig.configList.imagePath5;
			break;
			default:
				break;
		}

		return imagePath;
	}

	public string GetImagePathForIngamePromoButton()
	{
		return localConfig.configList.imagePathIngamePromoButton;
	}

	public string GetImagePathForIngamePromoPopUp()
	{
		return localConfig.configList.imagePathIngamePromoPopUp;
	}

	public string GetImagePathForPromotion(){

		string imagePath = string.Empty;
		string sysLanguage = Application.systemLanguage.ToString();
		
		// The language check goes through the singleton instance. A language missing from
		// promoImageLanguages falls back to English; for example, an unlisted French gives
		// imagePathPromotions + "English/".
		if(!SingletonGameObject<HomeCollectionManager>.Instance.localConfig.configList.promoImageLanguages.Contains(sysLanguage))
		{
			sysLanguage = "English";
		}
		imagePath = localConfig.configList.imagePathPromotions+sysLanguage+"/";

		return imagePath;
	}

	public string GetImagePathForSpecialPromoPopUp()
	{
		return localConfig.configList.imagePathSpecialPromoPopUp;
	}

	public IngamePromoButton GetIngamePromoButton()
	{
		return _ingamePromoButton;
	}

	public Texture2D GetIngamePromoTexture()
	{
		return _ingamePromoTexture;
	}
	
	public Texture2D GetIngamePopupTexture()
	{
		return _ingamePopupTexture;
	}

	public SpecialPromoPopUp GetSpecialPromoPopUp()
	{
		return _specialPromoPopUp;
	}

	public bool IsFirstTimeHome()
	{
		return _firstTimeHome;
	}
	
	public bool IsSpecialPopUpLoaded()
	{
		return _specialPopUpLoaded;
	}

	public void SetFirstTimeHome(bool isFirstTime)
	{
		this._firstTimeHome = isFirstTime;
	}

	public void SetIngamePromoTexture(Texture2D texture)
	{
		_ingamePromoTexture = texture;
	}

	public void SetIngamePopupTexture(Texture2D texture)
	{
		_ingamePopupTexture = texture;
	}

	public bool ShouldRefreshIngamePromoTextures()
	{
		bool refreshTextures = false;
		// && binds tighter than ||, so a refresh is needed when either button is missing, when
		// both textures are null, or when the scheme or image differs from the last pass. For
		// example, the same scheme and image with only the popup texture loaded gives false.
		if(_ingamePromoButton == null || _lastIngamePromoButton == null || 
		   (_ingamePromoTexture == null && _ingamePopupTexture == null ||
		 (_lastIngamePromoButton.scheme != _ingamePromoButton.scheme || _lastIngamePromoButton.image != _ingamePromoButton.image)))
		{
			refreshTextures = true;
		}

		return refreshTextures;
	}

	public void SetSpecialPopUpLoaded(bool isLoaded){

		_specialPopUpLoaded = isLoaded;

	}

	/// <summary>
	/// The first button whose app is not installed wins and sets _ingameButtonFound, which blocks
	/// later assignments. An installed app is held only as a fallback while nothing is assigned,
	/// and a later uninstalled app replaces it.
	/// </summary>
	private void AssignIngamePromoButton(IngamePromoButton button, bool isInstalled)
	{
		if(!_ingameButtonFound)
		{
			if(!isInstalled)
			{
				_ingamePromoButton = button;
				_ingamePromoButton.position = GetIngamePromoButtonPositionForString(currentConfig.ingamePromoPosition);
				_ingameButtonFound = true;
			}
			else if(_ingamePromoButton == null)
			{
				_ingamePromoButton = button;
				_ingamePromoButton.position = GetIngamePromoButtonPositionForString(currentConfig.ingamePromoPosition);
			}
		}
	}

	/// <summary>
	/// Each check is reported to analytics, including checks made after all slots are filled.
	/// </summary>
	private void AssignInstalledButtonToList(HCConfigButton button, bool isInstalled)
	{
		AnalyticsManager.GetInstance().TrackHomeCollectionAppCheck(AppIdForScheme(button.scheme), isInstalled);

		if(_remainingButtons > 0)
		{
			if(!isInstalled)
			{
				_finalButtons.Add(button);
				_remainingButtons--;
			}
			else
			{
				button.installed = true;
				_alreadyInstalledButtons.Add(button);
			}
		}

		int numButtons = (_isSoftLaunch)? currentConfig.softLaunchButtons.Length : currentConfig.buttons.Length;

		// Pads with installed apps once every candidate has been sorted. For example, with 3 slots
		// and five buttons, two uninstalled and three installed, the fifth check gives 2+3 = 5
		// with one slot left, so the first installed button fills it. Once _remainingButtons
		// reaches 0, later buttons join neither list, so the sum never reaches the length and no
		// padding runs.
		if(_remainingButtons > 0 && _finalButtons.Count + _alreadyInstalledButtons.Count == numButtons)
		{
			for(int i = 0; i < _remainingButtons; i++)
			{
				_finalButtons.Add(_alreadyInstalledButtons[i]);
			}
		}
	}

	/// <summary>
	/// Same rule as AssignIngamePromoButton: the first uninstalled pop-up locks the choice, and an
	/// installed one is kept only as a fallback.
	/// </summary>
	private void AssignSpecialPromoPopUpButton(SpecialPromoPopUp popUp, bool isInstalled)
	{
		if(!_specialPopUpFound)
		{
			if(!isInstalled)
			{
				_specialPromoPopUp = popUp;
				_specialPopUpFound = true;
			}
			else if(_specialPromoPopUp == null)
			{
				_specialPromoPopUp = popUp;
			}
		}
	}

	/// <summary>
	/// An app counts as installed only when getLaunchIntentForPackage returns an intent for the
	/// scheme, which is used as the package name. An exception is logged and treated as not
	/// installed, and the result reaches AssignInstalledButtonToList synchronously.
	/// </summary>
	private void CheckAppInstalled(HCConfigButton button)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;

		try {
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", button.scheme);
		} catch (Exception ex) {
			Debug.Log ("Error, Adroid app not installed " + ex.Message);
		}

		bool isInstalled = false;
		if(launchIntent != null)
		{
			isInstalled = true;
		}

		AssignInstalledButtonToList(button, isInstalled);

	}

	private void CheckAppInstalledForIngamePromoButton(IngamePromoButton button)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;

		try {
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", button.scheme);
		} catch (Exception ex) {
			Debug.Log ("Error, Adroid app not installed " + ex.Message);
		}

		bool isInstalled = false;
		if(launchIntent != null)
		{
			isInstalled = true;
		}

		AssignIngamePromoButton(button, isInstalled);
	}

	private void CheckAppInstalledForSpecialPromoPopUp(SpecialPromoPopUp popUp)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;

		try {
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", popUp.scheme);
		} catch (Exception ex) {
			Debug.Log ("Error, Adroid app not installed " + ex.Message);
		}
		
		bool isInstalled = false;
		if(launchIntent != null)
		{
			isInstalled = true;
		}
		
		AssignSpecialPromoPopUpButton(popUp, isInstalled);
	}

	/// <summary>
	/// Walks the list in order. Each prefab whose name contains "MULTI" or the upper-cased platform
	/// id replaces the earlier pick, and the walk stops at the prefab named exactly like the
	/// template. For example, [A_MULTI, B_ANDROID, C] with template "C" returns B_ANDROID. An empty
	/// list returns null.
	/// </summary>
	private GameObject CheckAvailableTemplate(List<GameObject> prefabList)
	{
		GameObject finalPrefab = null;
		string template = (_isSoftLaunch)? currentConfig.softLaunchTemplate : currentConfig.template;
		foreach(GameObject prefab in prefabList)
		{
			if(prefab.name.Contains("MULTI"))
			{
				finalPrefab = prefab;
			}
			else if(prefab.name.Contains(_devicePlatformId.ToUpper()))
			{
				finalPrefab = prefab;
			}
			if(prefab.name == template)
			{
				break;
			}
		}

		return finalPrefab;
	}

	private void FillButtonList()
	{
		// Resets the slot count before checking each candidate; the selection itself happens in
		// AssignInstalledButtonToList.
		_remainingButtons = (_isSoftLaunch)? currentConfig.softLaunchNumberOfButtons : currentConfig.numberOfButtons;

		HCConfigButton[] buttons = (_isSoftLaunch)? currentConfig.softLaunchButtons : currentConfig.buttons;
		foreach(HCConfigButton button in buttons)
		{
			CheckAppInstalled(button);
		}
	}

	/// <summary>
	/// Returns the first button with an equal scheme, or null when none matches; the two other
	/// ForScheme lookups work the same way.
	/// </summary>
	private HCConfigButton GetButtonForScheme(string scheme)
	{
		HCConfigButton button = null;

		HCConfigButton[] buttons = (_isSoftLaunch)? currentConfig.softLaunchButtons : currentConfig.buttons;
		foreach(HCConfigButton currentButton in buttons)
		{
			if(currentButton.scheme == scheme)
			{
				button = currentButton;
				break;
			}
		}

		return button;
	}

	public string GetImagesVersion()
	{
		return _imagesVersion;
	}

	private IngamePromoButton GetIngamePromoButtonForScheme(string scheme)
	{
		IngamePromoButton button = null;
		
		IngamePromoButton[] buttons = (_isSoftLaunch)? currentConfig.softLaunchIngamePromoButtons : currentConfig.ingamePromoButtons;
		foreach(IngamePromoButton currentButton in buttons)
		{
			if(currentButton.scheme == scheme)
			{
				button = currentButton;
				break;
			}
		}
		
		return button;
	}

	/// <summary>
	/// Only the exact text "ACTIVITY" maps to ACTIVITY; null or any other text gives HOME.
	/// </summary>
	private IngamePromoButtonPosition GetIngamePromoButtonPositionForString(string position)
	{
		IngamePromoButtonPosition ingamePosition = IngamePromoButtonPosition.HOME;

		if(position == IngamePromoButtonPosition.ACTIVITY.ToString())
		{
			ingamePosition = IngamePromoButtonPosition.ACTIVITY;
		}

		return ingamePosition;
	}

	private SpecialPromoPopUp GetSpecialPromoPopUpForScheme(string scheme)
	{
		SpecialPromoPopUp popUp = null;
		
		SpecialPromoPopUp[] popUps = (_isSoftLaunch)? currentConfig.softLaunchSpecialPromoPopUps : currentConfig.specialPromoPopUps;
		foreach(SpecialPromoPopUp tempPopUp in popUps)
		{
			if(tempPopUp.scheme == scheme)
			{
				popUp = tempPopUp;
				break;
			}
		}
		
		return popUp;
	}

	/// <summary>
	/// Reads the zone from the Java plugin synchronously and passes it straight on, so button
	/// selection completes within this call.
	/// </summary>
	private void GetTimeZone()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.ralrotro.devicetimezone.DeviceTimeZone");
        string result = jc.CallStatic<string> ("getDeviceTimeZone");
        GetDeviceTimeZoneCallback(result);
	}

	private void LoadIngamePromoButton()
	{
		_lastIngamePromoButton = _ingamePromoButton;

		_ingamePromoButton = null;
		_ingameButtonFound = false;

		// When the feature is inactive, _ingamePromoButton stays null.
		if(currentConfig.ingamePromoActive)
		{
			IngamePromoButton[] buttons = (_isSoftLaunch)? currentConfig.softLaunchIngamePromoButtons : currentConfig.ingamePromoButtons;
			foreach(IngamePromoButton button in buttons)
			{
				// A button flagged special is taken outright, with no install check, and no other
				// button is checked.
				if(button.special)
				{
					_ingamePromoButton = button;
					_ingamePromoButton.position = GetIngamePromoButtonPositionForString(currentConfig.ingamePromoPosition);
					break;
				}
			}

			int numButtons = (_isSoftLaunch)? currentConfig.softLaunchIngamePromoButtons.Length : currentConfig.ingamePromoButtons.Length;

			if(_ingamePromoButton == null)
			{
				// Without a special button, each candidate is checked; AssignIngamePromoButton
				// keeps the first uninstalled one, otherwise the first installed one.
				for(int i = 0; i < numButtons; i++)
				{
					IngamePromoButton button = (_isSoftLaunch)? currentConfig.softLaunchIngamePromoButtons[i] : currentConfig.ingamePromoButtons[i];
					CheckAppInstalledForIngamePromoButton(button);
				}
			}
		}
	}

	private void LoadSpecialPromoPopUp()
	{
		_specialPromoPopUp = null;
		_specialPopUpFound = false;

		// Same flow as LoadIngamePromoButton: a special pop-up wins outright, otherwise install
		// checks decide, and an inactive feature leaves the pop-up null.
		if(currentConfig.specialPromoPopUpActive)
		{
			SpecialPromoPopUp[] popUps = (_isSoftLaunch)? currentConfig.softLaunchSpecialPromoPopUps : currentConfig.specialPromoPopUps;
			foreach(SpecialPromoPopUp popUp in popUps)
			{
				if(popUp.special)
				{
					_specialPromoPopUp = popUp;
					break;
				}
			}

			int numPopUps = (_isSoftLaunch)? currentConfig.softLaunchSpecialPromoPopUps.Length : currentConfig.specialPromoPopUps.Length;
			
			if(_specialPromoPopUp == null)
			{
				for(int i = 0; i < numPopUps; i++)
				{
					SpecialPromoPopUp popUp = (_isSoftLaunch)? currentConfig.softLaunchSpecialPromoPopUps[i] : currentConfig.specialPromoPopUps[i];
					CheckAppInstalledForSpecialPromoPopUp(popUp);
				}
			}
		}
	}

	/// <summary>
	/// The response must be the scheme, SPLIT_SEPARATOR, then boolean text; for example,
	/// "app@_@True" gives scheme "app" and true. Text without the separator throws
	/// IndexOutOfRangeException, and non-boolean text makes bool.Parse throw.
	/// </summary>
	private void CanOpenUrlCallback(string response)
	{
		string[] stringSeparators = new string[] { SPLIT_SEPARATOR };
		string[] resultArray = response.Split(stringSeparators, StringSplitOptions.None);
		string scheme = resultArray[0];
		bool isInstalled = bool.Parse(resultArray[1]);
		// An unknown scheme gives null here.
		HCConfigButton button = GetButtonForScheme(scheme);

		AssignInstalledButtonToList(button, isInstalled);
	}

	private void CanOpenUrlIngamePromoCallback(string response)
	{
		string[] stringSeparators = new string[] { SPLIT_SEPARATOR };
		string[] resultArray = response.Split(stringSeparators, StringSplitOptions.None);
		string scheme = resultArray[0];
		bool isInstalled = bool.Parse(resultArray[1]);
		IngamePromoButton button = GetIngamePromoButtonForScheme(scheme);
		
		AssignIngamePromoButton(button, isInstalled);
	}

	private void CanOpenUrlSpecialPromoPopUpCallback(string response)
	{
		string[] stringSeparators = new string[] { SPLIT_SEPARATOR };
		string[] resultArray = response.Split(stringSeparators, StringSplitOptions.None);
		string scheme = resultArray[0];
		bool isInstalled = bool.Parse(resultArray[1]);
		SpecialPromoPopUp popUp = GetSpecialPromoPopUpForScheme(scheme);
		
		AssignSpecialPromoPopUpButton(popUp, isInstalled);
	}
    
    private void GetDeviceTimeZoneCallback(string response)
    {
		// Soft launch applies only when the system language name equals softLaunchLanguage and the
		// zone string exactly equals one entry of softLaunchTimezones.
		_isSoftLaunch = (	Application.systemLanguage.ToString() == currentConfig.softLaunchLanguage && 
                         	Array.Exists(currentConfig.softLaunchTimezones, x => x == response) );

		// The soft-launch flag must be set before these three read it.
		FillButtonList();
		LoadIngamePromoButton();
		LoadSpecialPromoPopUp();
    }

	private void OnJsonDownloadFinished(bool error, string fileName, string response, bool readedFromServer)
	{
		// On error nothing changes, and currentConfig stays as read from the bundled asset.
		if(!error)
		{
			// Re-reads only when the import succeeds; otherwise the earlier currentConfig is kept,
			// but the time zone step still runs.
			if(localConfig.ImportFromJsonString(response))
			{
				GetLocalConfig(true);
			}
			
			// Button selection runs here, before _imagesVersion is updated below.
			GetTimeZone();

			if(localConfig.configList.imagesVersion != null && !string.IsNullOrEmpty(localConfig.configList.imagesVersion))
			{
				_imagesVersion = localConfig.configList.imagesVersion;
			}
		}
	}

	private void GetServerConfig()
	{
		StartCoroutine("_GetConfigFromServer");
	}

	private IEnumerator _GetConfigFromServer()
	{
		// The download runs as its own coroutine, and its result arrives in
		// OnJsonDownloadFinished.
		StartCoroutine(FileDownloader.DownloadFile(SERVER_URL, JSON_NAME, new FileDownloader.OnDownloadFileFinished(OnJsonDownloadFinished), false, true, true));
		yield return null;
	}

	private void GetLocalConfig(bool forceRead = false)
	{
		// Without forceRead an existing currentConfig is kept. The platform is always the Android
		// constant followed by the A/B suffix.
		if(currentConfig == null || forceRead)
		{
			_devicePlatformId = string.Empty;
			string platformId = string.Empty;

			_devicePlatformId = CONFIG_ANDROID;
			
			platformId = _devicePlatformId + ABTestManager.GetABTypeSuffix();

			currentConfig = localConfig.GetHomeCollectionConfig(platformId, true);
		}
	}
}
