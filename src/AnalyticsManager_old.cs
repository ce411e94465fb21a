/*
 * Gathers the app's analytics events in one persistent singleton and writes each event, with its
 * parameters, to the Unity console through DebugEvent. Public event methods build an event name
 * and optional parameters, and every path ends in one of the private log helpers. These helpers
 * add four shared user flags (first session, paid user, selected mommy, unlocked app) before
 * logging. Nothing is logged unless the static isEnableRemoteSegment is true; GetInstance sets it
 * when it creates the object, and RemoteSegmentFlag(false) clears it. The paid, unlocked,
 * first-launch and purchase-count state persists in PlayerPrefs, and Update drives one-time
 * session-length events.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsManager_old: MonoBehaviour {

	public const string FLURRY_APP_ID = "YOUR_FLURRY_APP_ID";

	public const string EVENT_NAME_Start_Session = "Start_Session";
	public const string EVENT_NAME_Home = "Home";
	public const string EVENT_NAME_Menu = "Menu";
	public const string EVENT_NAME_GAME_MommyMedicalCare = "Screen_Mommy_Medical_Care";
	public const string EVENT_NAME_GAME_ActivitiesMommy = "Screen_Activities_Mommy";
	public const string EVENT_NAME_GAME_MaternityDressUp = "Screen_Maternity_DressUp";
	public const string EVENT_NAME_GAME_BabyCare = "Screen_Baby_Care";
	public const string EVENT_NAME_GAME_DressUp = "Screen_Dress_Up";
	public const string EVENT_NAME_GAME_BabyShower = "Screen_Baby_Shower";
	public const string EVENT_NAME_Purchase_Inapp = "Purchase_Inapp";
	public const string EVENT_NAME_Take_A_Picture = "Take_A_Picture";
	public const string EVENT_NAME_Rating = "Rating";
	public const string EVENT_NAME_Back_Button = "Back_Button";
	public const string EVENT_NAME_Next_Button = "Next_Button";
	public const string EVENT_NAME_Cross_Promotion_Button = "Cross_Promotion_Button";

	public const string EVENT_PARAM_First_Session = "First_Session";
	public const string EVENT_PARAM_Paid_User = "Paid_User";
	public const string EVENT_PARAM_Mommy_Selected = "Mommy_Selected";
	public const string EVENT_PARAM_Unlocked_All_App = "Unlocked_All_App";
	public const string EVENT_PARAM_AccessScene = "Access_Scene";

	public const string EVENT_PARAM_MENU_Selected_Option = "Selected_Option";

	public const string EVENT_PARAM_GAME_Page_1 = "Play_Page_1";
	public const string EVENT_PARAM_GAME_Page_2 = "Play_Page_2";
	public const string EVENT_PARAM_GAME_Page_3 = "Play_Page_3";

	public const string EVENT_PARAM_GAME_PlaysInScene = "Plays_In_Scene";

	public const string EVENT_PARAM_GAME_MotherDressUp = "Mother_Dress_Up";
	public const string EVENT_PARAM_GAME_BabyDressUp = "Baby_Dress_Up";

	public const string EVENT_PARAM_SHOP_InAppPaidId = "In_App_Paid_Id";
	public const string EVENT_PARAM_SHOP_PurchaseNumber = "Purchase_Count";

	public const string EVENT_PARAM_MENU_MommyMedicalCare = "MommyMedicalCare";
	public const string EVENT_PARAM_MENU_ActivitiesMommy = "ActivitiesMommy";
	public const string EVENT_PARAM_MENU_MaternityDressUp = "MaternityDressUp";
	public const string EVENT_PARAM_MENU_BabyEating = "BabyEating";
	public const string EVENT_PARAM_MENU_BabyCare = "BabyCare";
	public const string EVENT_PARAM_MENU_BabyBath = "BabyBath";
	public const string EVENT_PARAM_MENU_DressUp = "DressUp";
	public const string EVENT_PARAM_MENU_BabyShower = "BabyShower";
	
	/// <summary>
	/// PlayerPrefs keys. Awake and eventOpenApp only test whether the stored string is non-empty,
	/// so any stored value counts as true.
	/// </summary>
	public const string PREF_NAME_App_Opened = "Opened";
	public const string PREF_NAME_Paid_User = "Paid_User";
	public const string PREF_NAME_UnlockedAllApp = "Unlocked_All_App";
	public const string PREF_NAME_PurchaseCount = "Puchase_Count";

	public const string ADJUST_EVENT_TIER1 = "YOUR_ADJUST_EVENT_TOKEN_TIER1";
	public const string ADJUST_EVENT_TIER2 = "YOUR_ADJUST_EVENT_TOKEN_TIER2";
	public const string ADJUST_EVENT_TIER3 = "YOUR_ADJUST_EVENT_TOKEN_TIER3";
	public const string ADJUST_EVENT_TIER4 = "YOUR_ADJUST_EVENT_TOKEN_TIER4";
	public const string ADJUST_EVENT_TIER10 = "YOUR_ADJUST_EVENT_TOKEN_TIER10";
	public const string ADJUST_EVENT_SELECT_CROSS_PROMOTION = "YOUR_ADJUST_EVENT_TOKEN_CROSS_PROMOTION";
	public const string ADJUST_EVENT_VIEW_FIRST_INTERSITAL = "YOUR_ADJUST_EVENT_TOKEN_FIRST_INTERSTITIAL";

	/// <summary>
	/// Each flag lets checkSessionTime send its session-length event once per manager instance.
	/// </summary>
	private bool timeSession1Sent = false;
	private bool timeSession2Sent = false;
	private bool timeSession3Sent = false;
	/// <summary>
	/// Static, so Start_Session is logged at most once per app run, even if eventOpenApp is called
	/// again or a second manager exists.
	/// </summary>
	private static bool openAppSent = false;

	/// <summary>
	/// Seconds since Awake, summed from Time.deltaTime each frame.
	/// </summary>
	private float timeSession;

	public string mommySelected = string.Empty;

	public enum GameSceneOptions{Home = 0, MommyMedicalCare = 1, ActivitiesMommy = 2, MaternityDressUp = 3, BabyCare = 4, DressUp = 5, BabyShower = 6}

	public enum MenuOptions{MommyMedicalCare = 1, ActivitiesMommy = 2, MaternityDressUp = 3, BabyEating = 4, BabyCare = 5, BabyBath = 6, DressUp = 7, BabyShower = 8}

	private static GameObject go;
	
	/// <summary>
	/// Assigned only by GetInstance. A manager added to a scene any other way is not returned by
	/// GetInstance.
	/// </summary>
	protected static AnalyticsManager_old instance;

	/// <summary>
	/// Static gate checked by every log helper. It stays false until GetInstance creates the
	/// manager.
	/// </summary>
	private static bool isEnableRemoteSegment = false;

	/// <summary>
	/// Either "A" or "B", set by calculateSegmentFlurry. It stays unset until that method runs.
	/// </summary>
	public string segment;

	/// <summary>
	/// When true, eventPurchaseInApp logs a restore event and skips the purchase counters and the
	/// delayed events.
	/// </summary>
	public bool isRestoringPurchases;

	private bool firstSession = false;
	private bool paidUser = false;
	private bool unlockedAllApp = false;

	/// <summary>
	/// Set by gameplay code and read by the eventEndGameScreen methods. eventGameScreen resets all
	/// five to false after logging, so each screen starts from false.
	/// </summary>
	public bool isPlayingPage1 = false;
	public bool isPlayingPage2 = false;
	public bool isPlayingPage3 = false;
	public bool isMotherDressUp = false;
	public bool isBabyDressUp = false;


	/// <summary>
	/// Creates the manager on a new GameObject the first time it is called and marks that object
	/// DontDestroyOnLoad, so the same instance survives scene loads. Enabling the logging gate here
	/// means events are logged only once this method has run.
	/// </summary>
	public static AnalyticsManager_old GetInstance()
	{
		if (go == null && instance == null)
		{
			go = new GameObject();
			instance = go.AddComponent<AnalyticsManager_old>();
			DontDestroyOnLoad(go);
			isEnableRemoteSegment = true;
		}
		return instance;
	}

	// Use this for initialization
	void Awake () {
		timeSession = 0.0f;

		// GetString returns an empty string for a missing key, so a fresh install leaves paidUser
		// false.
		string paidUserPrefs = PlayerPrefs.GetString (PREF_NAME_Paid_User);
		
		if (!string.IsNullOrEmpty (paidUserPrefs)) {
			paidUser = true;
		}

		string unlochedAllApp = PlayerPrefs.GetString (PREF_NAME_UnlockedAllApp);
		
		if (!string.IsNullOrEmpty (unlochedAllApp)) {
			unlockedAllApp = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timeSession += Time.deltaTime;
		// Runs every frame, so each session-length check is evaluated as time accumulates.
		checkSessionTime ();
	}

	public void eventShowPopUpPurchase() {
		flurryLogSimpleEvent ("Pop_Up_Purchase_Showed");
	}

	/// <summary>
	/// Marks the user as paid and persists it. A normal purchase then logs its id, the
	/// purchase-count bucket and, two seconds later, the eventInAppAfter events; a restore logs
	/// only a restore event.
	/// </summary>
	public void eventPurchaseInApp(string inAppID) {
		if (!paidUser) {
			paidUser = true;

			// The literal matches PREF_NAME_Paid_User, so Awake reads this value on the next
			// launch.
			PlayerPrefs.SetString("Paid_User", "true");
		}

		if(!isRestoringPurchases ) {
			flurryLogSimpleEvent ("Purchase_" + inAppID);			

			purchasesCounterEvent();

			// Invoke looks the method up by name, so renaming eventInAppAfter silently stops these
			// events.
			Invoke("eventInAppAfter", 2.0f);
		} else {
			flurryLogSimpleEvent ("Restore_purchase_" + inAppID);
		}
	}

	private void eventInAppAfter() {
		flurryLogSimpleEvent ("Purchase_in_app");

		flurryLogSimpleEvent ("Purchase_in_app_2");
	}

	public void eventPurchaseAllFromItem(string itemInAppID) {
		flurryLogSimpleEvent ("Purchase_all_from_" + itemInAppID);
	}

	public void eventOpenScene(string sceneName) {
		flurryLogSimpleEvent ("Open_Scene_" + sceneName);
	}

	public void eventSelectItem(string nameItem) {
		flurryLogSimpleEvent (nameItem + "_selected");
	}

	public void eventSimple(string nameEvent) {
		flurryLogSimpleEvent (nameEvent);
		
	}

	public void eventWithParameters(string nameEvent, Dictionary<string, string> parameters) {
		flurryLogEventWithParameters (nameEvent, parameters);
	}

	public void startEvent(string nameEvent) {
		if (isEnableRemoteSegment) {
		}
	}

	public void endTimedEvent(string nameEvent) {
		if (isEnableRemoteSegment) {
		}
	}

	/// <summary>
	/// Picks segment "A" or "B" from the parity of the first character of the device identifier,
	/// read as a hex digit. Payments are initialised only after segment is set.
	/// </summary>
	public void calculateSegmentFlurry() {
		string uID = SystemInfo.deviceUniqueIdentifier;
		char[] uIDdigits = uID.ToCharArray();

		char firstDigit = uIDdigits[0];

		// An empty identifier makes the indexing above throw, and a first character that is not a
		// hex digit makes int.Parse throw a FormatException.
		var iDigit = int.Parse(firstDigit.ToString(), System.Globalization.NumberStyles.HexNumber);

		// Example: first character 'c' gives 12, which is even, so segment is "A"; first character
		// '7' gives 7, so segment is "B".
		if (iDigit % 2 == 0) {
			segment = "A";
		} else {
			segment = "B";
		}

		ManagerPayment.Instance.initPayments();
	}

	/// <summary>
	/// Passing true leaves the gate as it is. Passing false disables all logging from then on,
	/// because only GetInstance sets the gate again, and only when no instance exists yet.
	/// </summary>
	public void RemoteSegmentFlag(bool isCorrect) {
		if (isCorrect) {
		} else {
			isEnableRemoteSegment = false;
		}
	}

	public string GetSegment() {
		return segment;
	}

	public void UnlockAllApp() {
		if (!unlockedAllApp) {
			unlockedAllApp = true;
			
			PlayerPrefs.SetString("Unlocked_All_App", "true");
		}
	}

	/// <summary>
	/// Runs once per app run. It computes the segment, records whether this is the first launch on
	/// the device, and logs Start_Session.
	/// </summary>
	public void eventOpenApp() {
		if (!openAppSent) {
			UnityEngine.Debug.Log ("OPEN_APP");
			calculateSegmentFlurry ();

			// Obtenemos si es la primera sesión del usuario
			string isFirstSessionStr = PlayerPrefs.GetString(PREF_NAME_App_Opened);

			// The key is missing only before the first launch. After this write, later launches
			// leave firstSession false.
			if (string.IsNullOrEmpty(isFirstSessionStr)){
				firstSession = true;

				PlayerPrefs.SetString(PREF_NAME_App_Opened, "true");
			}

			flurryLogSimpleEvent (EVENT_NAME_Start_Session);

			UnityEngine.Debug.Log ("close app");

			openAppSent = true;
		}
	}

	public void eventHome() {
		flurryLogSimpleEvent (EVENT_NAME_Home);
	}

	public void eventMenu(MenuOptions menuOption) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// The enum name is sent, e.g. MenuOptions.BabyBath becomes "BabyBath".
		parameters.Add(EVENT_PARAM_MENU_Selected_Option, menuOption.ToString());
		
		flurryLogEventWithParameters (EVENT_NAME_Menu, parameters);
	}

	public void eventStartGameScreen(GameSceneOptions gameScreen) {
		string eventGameScreenName = selectGameSceneEventName (gameScreen);

		startEvent (eventGameScreenName);
	}
	
	public void eventEndGameScreenMommyMedicalCare() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(EVENT_PARAM_GAME_Page_1, isPlayingPage1.ToString());
		parameters.Add(EVENT_PARAM_GAME_Page_2, isPlayingPage2.ToString());
		
		eventGameScreen (GameSceneOptions.MommyMedicalCare, parameters);
	}
	
	public void eventEndGameScreenActivitiesMommy() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// This screen reports isPlayingPage1 under the Plays_In_Scene key;
		// eventEndGameScreenBabyShower does the same.
		parameters.Add(EVENT_PARAM_GAME_PlaysInScene, isPlayingPage1.ToString());
		
		eventGameScreen (GameSceneOptions.ActivitiesMommy, parameters);
	}
	
	public void eventEndGameScreenMaternityDressUp() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(EVENT_PARAM_GAME_MotherDressUp, isMotherDressUp.ToString());
		
		eventGameScreen (GameSceneOptions.MaternityDressUp, parameters);
	}
	
	public void eventEndGameScreenBabyCare() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(EVENT_PARAM_GAME_Page_1, isPlayingPage1.ToString());
		parameters.Add(EVENT_PARAM_GAME_Page_2, isPlayingPage2.ToString());
		parameters.Add(EVENT_PARAM_GAME_Page_3, isPlayingPage3.ToString());
		
		eventGameScreen (GameSceneOptions.BabyCare, parameters);
	}
	
	public void eventEndGameScreenDressUp() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(EVENT_PARAM_GAME_MotherDressUp, isMotherDressUp.ToString());
		parameters.Add(EVENT_PARAM_GAME_BabyDressUp, isBabyDressUp.ToString());
		
		eventGameScreen (GameSceneOptions.DressUp, parameters);
	}
	
	public void eventEndGameScreenBabyShower() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(EVENT_PARAM_GAME_PlaysInScene, isPlayingPage1.ToString());
		
		eventGameScreen (GameSceneOptions.BabyShower, parameters);
	}

	/// <summary>
	/// Logs a purchase with its id, the screen it was made from and the running purchase number. It
	/// also marks the user as paid if that was not already recorded.
	/// </summary>
	public void flurryEventPurchaseInApp(string inAppPaidId, int scene) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
	
		
		if (!paidUser) {
			paidUser = true;
			
			PlayerPrefs.SetString(PREF_NAME_Paid_User, "true");
		}

		
		GameSceneOptions gameSceneOption = selectGameSceneByScene (scene);
		
		// GetInt returns 0 for a missing key, so the first purchase is numbered 1. The counter is
		// stored even while logging is disabled.
		int purchaseCount = PlayerPrefs.GetInt(PREF_NAME_PurchaseCount);
		purchaseCount++;
		PlayerPrefs.SetInt (PREF_NAME_PurchaseCount, purchaseCount);
		
		parameters.Add (EVENT_PARAM_SHOP_InAppPaidId, inAppPaidId);
		parameters.Add (EVENT_PARAM_AccessScene, gameSceneOption.ToString ());
		parameters.Add (EVENT_PARAM_SHOP_PurchaseNumber, purchaseCount.ToString ());

		flurryLogEventWithParameters (EVENT_NAME_Purchase_Inapp, parameters);
	}

	public void eventTakeAPicture() {
		flurryLogSimpleEvent (EVENT_NAME_Take_A_Picture);
	}

	public void eventRating(int scene) {
		GameSceneOptions gameSceneOption = selectGameSceneByScene (scene);

		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(EVENT_PARAM_AccessScene, gameSceneOption.ToString());

		flurryLogEventWithParameters (EVENT_NAME_Rating, parameters);
	}

	public void eventBackButton() {
		flurryLogSimpleEvent (EVENT_NAME_Back_Button);
	}

	public void eventNextButton() {
		flurryLogSimpleEvent (EVENT_NAME_Next_Button);
	}

	/// <summary>
	/// Counts the bundles the user has bought, leaving out the all-app bundle, and logs the count
	/// as a bucket.
	/// </summary>
	private void purchasesCounterEvent() {
		string[] inappBundles = ManagerPayment.Instance.bundlesID.ToArray ();
		int count = 0;

		
		foreach (string sku in inappBundles) {
			if (sku != UIManager.inAppIDAll) {
				if (UIManager.HasBought (sku))
					count++;
			}
			
		}
		
		// Example: 3 bought bundles log "Purchases_count_3", and 4 or more log
		// "Purchases_count_3+".
		if (count > 3)
			flurryLogSimpleEvent ("Purchases_count_3+");
		else
			flurryLogSimpleEvent ("Purchases_count_" + count);
	}

	public void eventCrossPromotionButton() {
	}

	/// <summary>
	/// Builds a new parameter map holding only the four shared user flags.
	/// </summary>
	private void flurryLogSimpleEvent(string eventName) {
		if (isEnableRemoteSegment) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add (EVENT_PARAM_First_Session, firstSession.ToString());
			parameters.Add (EVENT_PARAM_Paid_User, paidUser.ToString());
			parameters.Add (EVENT_PARAM_Mommy_Selected, mommySelected.ToString());
			parameters.Add (EVENT_PARAM_Unlocked_All_App, unlockedAllApp.ToString());

			DebugEvent(eventName, parameters);
		}
	}

	/// <summary>
	/// Adds the shared flags to the caller's dictionary. Dictionary.Add throws an ArgumentException
	/// if the caller already used any of those four keys.
	/// </summary>
	private void flurryLogEventWithParameters(string eventName, Dictionary<string, string> parameters) {
		if (isEnableRemoteSegment) {
			parameters.Add (EVENT_PARAM_First_Session, firstSession.ToString());
			parameters.Add (EVENT_PARAM_Paid_User, paidUser.ToString());
			parameters.Add (EVENT_PARAM_Mommy_Selected, mommySelected.ToString());
			parameters.Add (EVENT_PARAM_Unlocked_All_App, unlockedAllApp.ToString());

			DebugEvent(eventName, parameters);
		}
	}

	private void flurryLogEndTimedEventWithParameters(string eventName, Dictionary<string, string> parameters) {
		if (isEnableRemoteSegment) {
			parameters.Add (EVENT_PARAM_First_Session, firstSession.ToString());
			parameters.Add (EVENT_PARAM_Paid_User, paidUser.ToString());
			parameters.Add (EVENT_PARAM_Mommy_Selected, mommySelected.ToString());
			parameters.Add (EVENT_PARAM_Unlocked_All_App, unlockedAllApp.ToString());

			DebugEvent(eventName, parameters);
		}
	}

	/// <summary>
	/// Logs the end of a screen with the caller's parameters, then clears the per-screen flags.
	/// </summary>
	private void eventGameScreen(GameSceneOptions gameSceneOption, Dictionary<string, string> parameters) { 
		string eventName = selectGameSceneEventName (gameSceneOption);
		
		flurryLogEndTimedEventWithParameters (eventName, parameters);


		isPlayingPage1 = false;
		isPlayingPage2 = false;
		isPlayingPage3 = false;
		isMotherDressUp = false;
		isBabyDressUp = false;
	}

	/// <summary>
	/// Home, or any value without a case, yields an empty event name.
	/// </summary>
	private string selectGameSceneEventName(GameSceneOptions gameSceneOption) {
		string gameScreenName = string.Empty;
		
		switch (gameSceneOption) {
		case GameSceneOptions.MommyMedicalCare:
			gameScreenName = EVENT_NAME_GAME_MommyMedicalCare;
			break;
			
		case GameSceneOptions.ActivitiesMommy:
			gameScreenName = EVENT_NAME_GAME_ActivitiesMommy;
			break;
			
		case GameSceneOptions.MaternityDressUp:
			gameScreenName = EVENT_NAME_GAME_MaternityDressUp;
			break;
			
		case GameSceneOptions.BabyCare:
			gameScreenName = EVENT_NAME_GAME_BabyCare;
			break;
			
		case GameSceneOptions.DressUp:
			gameScreenName = EVENT_NAME_GAME_DressUp;
			break;
			
		case GameSceneOptions.BabyShower:
			gameScreenName = EVENT_NAME_GAME_BabyShower;
			break;
		}

		return gameScreenName;
	}

	/// <summary>
	/// Maps a ScenesConstants scene number to a screen. Any number without a case falls back to
	/// Home.
	/// </summary>
	private GameSceneOptions selectGameSceneByScene(int scene) {
		GameSceneOptions gameScreenOption = GameSceneOptions.Home;
		
		switch (scene) {
		case ScenesConstants.SCENE_HOME:
			gameScreenOption = GameSceneOptions.Home;
			break;
			
		case ScenesConstants.SCENE_MOMMY_MEDICAL_CARE:
			gameScreenOption = GameSceneOptions.MommyMedicalCare;
			break;
			
		case ScenesConstants.SCENE_ACTIVITIES_MOMMY:
			gameScreenOption = GameSceneOptions.ActivitiesMommy;
			break;
			
		case ScenesConstants.SCENE_MATERNITY_DRESS_UP:
			gameScreenOption = GameSceneOptions.MaternityDressUp;
			break;
			
		case ScenesConstants.SCENE_BABY_CARE:
			gameScreenOption = GameSceneOptions.BabyCare;
			break;
			
		case ScenesConstants.SCENE_DRESS_UP:
			gameScreenOption = GameSceneOptions.DressUp;
			break;
			
		case ScenesConstants.SCENE_BABY_SHOWER:
			gameScreenOption = GameSceneOptions.BabyShower;
			break;
		}

		return gameScreenOption;
	}

	/// <summary>
	/// Truncates the session time to whole seconds and fires each event while that value is exactly
	/// 1, 10 or 60. The else-if chain sends at most one event per frame.
	/// </summary>
	private void checkSessionTime() {
		if ((int)timeSession == 1 && !timeSession1Sent) {
			timeSession1Sent = true;
			flurryLogSimpleEvent("User_session_time_<10");
		} else if ((int)timeSession == 10 && !timeSession2Sent) {
			timeSession2Sent = true;
			flurryLogSimpleEvent("User_session_time_10_to_1min");
		} else if ((int)timeSession == 60 && !timeSession3Sent) {
			timeSession3Sent = true;
			flurryLogSimpleEvent("User_session_time_>1min");
		}
	}

	/// <summary>
	/// KeyValuePair.ToString gives "[key, value]", so the message reads "[First_Session, True],
	/// [Paid_User, False], ...", with a trailing comma.
	/// </summary>
	private void DebugEvent(string eventName, Dictionary<string, string> parameters) {
		string strParameters = string.Empty;
		
		foreach(KeyValuePair<string, string> kvp in parameters) {
			strParameters += kvp.ToString() + ", ";
		}
		
		Debug.Log ("----------FLURRY EVENT: " + eventName + ". Parameters: " + strParameters);
	}

}
