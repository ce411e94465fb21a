using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

public class ManagerPayment : SingletonGameObject<ManagerPayment> {

	private const float STORE_TIMEOUT = 10.0f;

	public Dictionary<string, Dictionary<string,string>> payments;
	public Dictionary<string, Payment> paymentsParsed;
	public List<string> bundlesID;
	public List<IAPProduct> productList = new List<IAPProduct>();
	public InternetCheckMode storeInternetCheckMode;

	private bool processingStore;
	private bool productListLoaded;

	private bool internetChecked;
	private bool internetConnected;

	private Coroutine _storeTimeoutCor;
	private Coroutine _storeHasInternetIPCor;
	private Coroutine _storeHasInternetURLCor;
	private Coroutine _storeLoadProductsCor;
	private Coroutine _storeShowStoreCor;

	public void initPayments(){
		StartCoroutine("SetPayments");
		CheckStoreInternetConnectionMode();
	}
	
	private IEnumerator SetPayments(){
		string segment = AnalyticsManager_old.GetInstance ().segment;
		string url = "http://content.example/MNB2/payments_Android_" + segment + ".json?NoCache="+DateTime.Now.ToFileTime();
		WWW www = new WWW(url);

		Debug.Log ("++++++++++++++++++++ URL " + url);

		float elapsedTime = 0.0f;
		
		// Wait for download to complete
		while(!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= STORE_TIMEOUT)
			{
				break;
			}
			yield return null;
		}

		string response = string.Empty;

		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			Debug.Log(string.Format("Fail Whale!\n{0}", www.error));
			if(PlayerPrefs.HasKey("payments"+segment)){
				response = PlayerPrefs.GetString("payments"+segment);
			}
			else{
				TextAsset file=(TextAsset)Resources.Load("FilePayments/payments"+segment);
				response = file.text;
			}
		}
		else
		{
			Debug.Log("Correct Remote File!");
			response =  www.text;

			PlayerPrefs.SetString ("payments"+segment, response);
		}

		payments = JsonMapper.ToObject<Dictionary<string, Dictionary<string,string>>> (response);
		savePaymentsParsed();
		GameObject.Find ("Splash").GetComponent<Animator> ().Play ("AnimateSplash");
	}

	public void savePaymentsParsed(){
		paymentsParsed = new Dictionary<string, Payment> ();
		bundlesID = new List<string> ();

		foreach(string key in payments.Keys){

			Dictionary<string,string> values;

			payments.TryGetValue (key, out values);

			Payment payment = new Payment(key, values);

			paymentsParsed.Add (key, payment);

			if(!string.IsNullOrEmpty(payment.bundleId) && bundlesID.IndexOf(payment.bundleId) == -1)
			{
				bundlesID.Add (payment.bundleId);
				Debug.Log("***** BUnDLEID: " + payment.bundleId);
			}
			
			if(!string.IsNullOrEmpty(payment.bundleId2) && bundlesID.IndexOf(payment.bundleId2) == -1)
			{
				bundlesID.Add (payment.bundleId2);
				Debug.Log("***** BUnDLEID2: " + payment.bundleId2);
			}
			
			if(!string.IsNullOrEmpty(payment.bundleIdGroup) && bundlesID.IndexOf(payment.bundleIdGroup) == -1)
			{
				bundlesID.Add (payment.bundleIdGroup);
				Debug.Log("***** BUnDLEIDGroup: " + payment.bundleIdGroup);
			}
		}
	}
	string GetSegment(){
		string segment;
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		char[] idNumber = deviceId.ToCharArray ();
		char fistNumer = idNumber [0];
		int number = Int32.Parse ( fistNumer.ToString(), System.Globalization.NumberStyles.HexNumber);
		
		if (number %2 == 0) {
			segment="A";
		}
		else{
			segment="B";
		}
		return segment;
	}

	bool existValue(string[] values, string value){
		bool otherValue = false;

		for (int i=0 ; i < values.Length; i++) { 
			if (values[i] == value){
				otherValue = true;
			}
		}
		return otherValue;
	}

	public IAPProduct GetProduct(string ID)
	{
		IAPProduct product = null;
		
		for(int i = 0; i < productList.Count; i++)
		{
			if(productList[i].productId == ID)
			{
				product = productList[i];
				break;
			}
		}

		return product;
	}

#region Show Store Methods

	/// <summary>
	/// Shows the store.
	/// </summary>
	/// <param name="payment">Payment.</param>
	public void ShowStore(Payment payment)
	{
		if(payment == null || processingStore) return;
		StopStoreCoroutines();
		processingStore = true;
		productListLoaded = false;
		internetChecked = internetConnected = false;
		_storeTimeoutCor = StartCoroutine(_StoreTimeout());
		CheckInternet();

		_storeLoadProductsCor = StartCoroutine(_LoadProducts());
		_storeShowStoreCor = StartCoroutine(_ShowStore (payment));
	}

	private void StopStoreCoroutines()
	{
		if (_storeTimeoutCor != null)
			StopCoroutine(_storeTimeoutCor);

		if(_storeHasInternetIPCor != null)
			StopCoroutine(_storeHasInternetIPCor);

		if(_storeHasInternetURLCor != null)
			StopCoroutine(_storeHasInternetURLCor);

		if (_storeLoadProductsCor != null)
			StopCoroutine(_storeLoadProductsCor);

		if (_storeShowStoreCor != null)
			StopCoroutine(_storeShowStoreCor);
	}

	/// <summary>
	/// Stores the timeout.
	/// </summary>
	/// <returns>The timeout.</returns>
	private IEnumerator _StoreTimeout()
	{
		yield return new WaitForSeconds(STORE_TIMEOUT);

		if(!productListLoaded)
		{
			productListLoaded = true;
		}

		yield return null;
	}

	/// <summary>
	/// Checks the internet.
	/// </summary>
	private void CheckInternet()
	{
		switch(storeInternetCheckMode)
		{
			case InternetCheckMode.NONE:
				internetChecked = internetConnected = true;
				break;
			case InternetCheckMode.IP:
				_storeHasInternetIPCor = StartCoroutine(_HasInternet_Ping());
				break;
			case InternetCheckMode.URL:
				_storeHasInternetURLCor = StartCoroutine(_HasInternet_WWW());
				break;
		}
	}

	/// <summary>
	/// Checks the connection using Ping android and iphone
	/// </summary>
	/// <returns>The internet.</returns>
	private IEnumerator _HasInternet_Ping()
	{
		Ping google = new Ping("8.8.8.8");
		
		float time = 0;
		float timeout = 5f;
		
		bool isDone = false;
		while(time < timeout && !isDone)
		{
			if(google.isDone && google.time > 0) 
			{ 
				isDone = true;
			}
			else
			{
				time += Time.deltaTime;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		if(isDone)
		{
			internetConnected = true;
		}
		else
		{
			internetConnected = false;
		}

		internetChecked = true;
		yield return null;
	}

	/// <summary>
	/// Checks the connection using a url www
	/// </summary>
	/// <returns>The internet2.</returns>
	/// <remarks>
	/// The url to check the connection: "http://www.google.com", you can choose a different url
	/// </remarks>
	private IEnumerator _HasInternet_WWW()
	{
		WWW google = new WWW("http://www.google.com");
		
		float time = 0;
		float timeout = 5f;
		
		bool isDone = false;
		while(time < timeout && !isDone)
		{
			if(google.isDone) 
			{ 
				isDone = true;
			}
			else
			{
				time += Time.deltaTime;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		if(isDone && string.IsNullOrEmpty(google.error))
		{
			internetConnected = true;
		}
		else
		{
			internetConnected = false;
		}

		internetChecked = true;
		yield return null;
	}

	/// <summary>
	/// Loads the products.
	/// </summary>
	/// <returns>The products.</returns>
	private IEnumerator _LoadProducts()
	{
		while(!internetChecked)
		{
			yield return new WaitForEndOfFrame();
		}

		productList = new List<IAPProduct>();

		if(internetConnected)
		{
			if(SingletonGameObject<ManagerPayment>.Instance.bundlesID != null)
			{
				string[] paymentsIds = SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray();
				
				if(paymentsIds != null && paymentsIds.Length > 0)
				{
					string key =
						"YOUR_GOOGLE_PLAY_LICENSE_KEY";
					
					IAP.init(key);
					
					IAP.requestProductData(paymentsIds, paymentsIds, delegate(List<IAPProduct> lastProductListLoaded)
					                       {
						if(lastProductListLoaded != null)
						{
							productList = lastProductListLoaded;
						}
						productListLoaded = true;
					});
				}
				else
				{
					productListLoaded = true;
				}
			}
			else
			{
				productListLoaded = true;
			}
		}
		else
		{
			productListLoaded = true;
		}
	}

	private IEnumerator _ShowStore(Payment payment)
	{
		yield return new WaitForEndOfFrame();

		while(!productListLoaded)
		{
			yield return new WaitForEndOfFrame();
		}

		if(productList != null && productList.Count > 0)
		{			
			if(GameObject.FindWithTag("popUpPurchase") == null)
			{
				GameObject pop = Resources.Load("PopUpPurchase") as GameObject;
				GameObject uiRoot = GameObject.Find("UI Root");
				pop = NGUITools.AddChild(uiRoot, pop);
				pop.GetComponent<PopUpPurchase>().setInAppIDs(payment);
			}
		}
		else
		{
			ShowPopUpInfo (LocalizationManager.getInstance().GetText("internet_disable"));
		}

		processingStore = false;
		yield return null;
	}

	/// <summary>
	/// Shows the pop up info.
	/// </summary>
	/// <param name="textInfo">Text info.</param>
	private void ShowPopUpInfo(string textInfo)
	{
		if(GameObject.FindWithTag("popUpInfo") == null) {
			UIManager uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
			uiManager.instanciatePopUp("popUpInfo", textInfo);
		}
		else{
			Debug.Log ("popUp Lanzado!!!");
		}
	}

	#endregion

	#region Check internet connetion mode

	/// <summary>
	/// Checks the store.
	/// </summary>
	private void CheckStoreInternetConnectionMode()
	{
		#if UNITY_EDITOR
		storeInternetCheckMode = InternetCheckMode.URL;
		#elif UNITY_ANDROID
		storeInternetCheckMode = InternetCheckMode.URL;
		#elif UNITY_IOS
		storeInternetCheckMode = InternetCheckMode.URL;
		#endif
	}

	#endregion
}
