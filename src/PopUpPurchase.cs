/*
 * Runs the store pop-up for in-app purchases. Awake caches labels and start positions and
 * initialises IAP, and Start slides the pop-up in. setInAppIDs takes a Payment that holds two
 * individual product ids. It starts their image downloads, or removes the buttons of products
 * already bought, then initProducts fills prices, titles and the all-products banner and enables
 * the buttons. Each buy method starts one purchase through IAP, and the static buyingInApp flag
 * blocks others until a result arrives. On completion the handlers notify UIManager, slide the
 * pop-up out through touchCancel, which destroys it, and show an info pop-up.
 */
using System;
using UnityEngine;

public class PopUpPurchase : MonoBehaviour
{
		private UILabel priceLabelIndividual2;
		private UILabel priceLabelIndividual;
		private UILabel priceLabelAll;
		private UILabel descLabelIndividual;
		private UILabel descLabelIndividual2;
	
		private  GameObject MenuPopPrincipal;
		private GameObject popUp;
		/// <summary>
		/// Start local y of the pop-up, which touchCancel restores. positionFinish is the y it
		/// slides to on entry.
		/// </summary>
		private float positionInitial;
		private float positionInitial2;
		
		private float positionFinish;
		private float positionFinish2;
	
		private string inAppPurchaseIDAll;
		private string inAppPurchaseID;
		private string inAppPurchaseID2;
	
		public GameObject btnPurchaseIndividual2;
		public GameObject btnPurchaseIndividual;
		public GameObject btnPurchaseAll;
	
		public GameObject spinIndividual2;
		public GameObject spinIndividual;
		public GameObject spinPurchaseAll;
		public GameObject spinRestore;
	
	
		/// <summary>
		/// Static, so one purchase in progress blocks every PopUpPurchase instance. It is set after
		/// a purchase or restore is started and cleared by the completion and failure handlers.
		/// </summary>
		private static bool buyingInApp = false;
	
		GameObject popUpPrin  = null;
	
		UIManager uiManager;
	
		private Payment payment;
	
		void Awake ()
		{

				uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();

				string encodedPublicKey = "YOUR_STORE_PUBLIC_KEY";
				//This must be called before using the IAP class or listening for its events
				IAP.init(encodedPublicKey);
				Debug.Log ("SE HACE EL INIT DE PRODUCTOS");
		
				inAppPurchaseIDAll = UIManager.inAppIDAll;
		
				MenuPopPrincipal = GameObject.Find ("MenuPop(Clone)");
		
				positionFinish = 0;
		
				popUp = gameObject.transform.FindChild ("popUp").gameObject;
				positionInitial = popUp.transform.localPosition.y;
		
				// The main menu pop and its start position are captured only when UIManager
				// reports it active. entrar and touchCancel check the same flag before moving it,
				// and popUpPrin stays null otherwise.
				if (uiManager.menuPopActivo) {
						positionFinish2 = -2530;
						popUpPrin = GameObject.Find ("pop");
						positionInitial2 = popUpPrin.transform.localPosition.y;
				}
		
				popUp.transform.FindChild ("StoreText").GetComponent<UILabel> ().text = LocalizationManager.getInstance ().GetText ("store");
		
				priceLabelIndividual = btnPurchaseIndividual.transform.FindChild ("priceIndividual").GetComponent<UILabel> ();
				priceLabelIndividual2 = btnPurchaseIndividual2.transform.FindChild ("priceIndividual").GetComponent<UILabel> ();
				descLabelIndividual = btnPurchaseIndividual.transform.FindChild ("descriptionTextIndividual").GetComponent<UILabel> ();
				descLabelIndividual2 = btnPurchaseIndividual2.transform.FindChild ("descriptionTextIndividual").GetComponent<UILabel> ();
				priceLabelAll = btnPurchaseAll.transform.FindChild ("priceAll").GetComponent<UILabel> ();
		
		}
		
		void Start ()
		{

				entrar ();
		}

		private void OnDestroy ()
		{
		}



		void Update ()
		{
		}

	 /// <summary>
	 /// Each individual product is shown only if its id is non-empty and not yet bought; otherwise
	 /// its button is destroyed. If the texture manager is missing, the pop-up closes, a failure
	 /// message is shown and that product's flag becomes false, so initProducts is skipped.
	 /// </summary>
	 public void setInAppIDs (Payment iAppID)
		{
				bool killMethod = true;

				bool killMethod2 = true;

				if (iAppID != null) {
						payment = iAppID;
						if (payment != null) {
								inAppPurchaseID = payment.bundleId;
								inAppPurchaseID2 = payment.bundleId2;
								if (inAppPurchaseID != string.Empty && !UIManager.HasBought (inAppPurchaseID)) {

										if (SingletonGameObject<RemoteTextureManagerOld>.Instance != null) {	
												// changeTexture runs when the download ends and
												// removes the button's spinner in either outcome.
												SingletonGameObject<RemoteTextureManagerOld>.Instance.GetTexture (payment.imagePath, new RemoteTextureManagerOld.loadedTexture (changeTexture));
										} else {

												touchCancel ();
												showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));

												killMethod = false;
										}
										
								} else {
										Destroy (btnPurchaseIndividual);
								}
								if (inAppPurchaseID2 != string.Empty && !UIManager.HasBought (inAppPurchaseID2)) {
										if (SingletonGameObject<RemoteTextureManagerOld>.Instance != null) {

												SingletonGameObject<RemoteTextureManagerOld>.Instance.GetTexture (payment.imagePath2, new RemoteTextureManagerOld.loadedTexture (changeTexture2));
										
										} else {
												
												touchCancel ();
												killMethod2 = false;
												showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));
										}
								} else {
										Destroy (btnPurchaseIndividual2);
								}
						}
				}
			
				if (killMethod && killMethod2) {
						initProducts ();
				}
				
		}


		private void initProducts ()
		{
			// Only a null id stops initialisation. Empty ids pass here and are skipped later in
			// OnInitializationCompleted. entrar runs again here and restarts the slide-in tween.
			if (inAppPurchaseID != null && inAppPurchaseID2 != null) {
					entrar ();
					UIManager.productsList = SingletonGameObject<ManagerPayment>.Instance.productList;
					OnInitializationCompleted ();
			} else {
					showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));
			}
		}

		private void entrar ()
		{
				Debug.Log ("EL POP PRINCIPIAL ES : " + popUpPrin);
				iTween.MoveTo (popUp, iTween.Hash ("y", positionFinish, "time", 0.9f, "islocal", true, "easetype", "easeOutBack"));

				if (uiManager.menuPopActivo) {
						iTween.MoveTo (popUpPrin, iTween.Hash ("y", positionFinish2, "time", 0.7f, "islocal", true, "easetype", "easeOutBack"));
				}
		}

		
		/// <summary>
		/// The loading view is shown before the flag check. On success the callback marks the id as
		/// bought in PlayerPrefs before OnTransactionCompleted clears buyingInApp. On failure
		/// OnTransactionFailed clears it.
		/// </summary>
		private void buyIndividualProduct ()
		{

				UIManager.showLodingView ();
				
				Debug.Log ("buyIndividualProduct!!!");

				if ((!buyingInApp)) {
						IAP.purchaseNonconsumableProduct (inAppPurchaseID, (didSucceed, error) => {
								
								Debug.Log ("purchasing product " + inAppPurchaseID + " result: " + didSucceed);
					
								if (!didSucceed) {
										UIManager.destroyLoading();
										OnTransactionFailed (inAppPurchaseID);
					
										Debug.Log ("purchase error: " + error);
								} else {
										UIManager.destroyLoading();
										PlayerPrefs.SetInt (inAppPurchaseID, 1);
										OnTransactionCompleted (inAppPurchaseID);
								}
						});
						buyingInApp = true;
				}

		}

		/// <summary>
		/// Same flow as buyIndividualProduct, for the second individual product id.
		/// </summary>
		private void buyIndividualProduct2 ()
		{

				UIManager.showLodingView ();

				Debug.Log ("buyIndividualProduct2!!!");
				
				

				if ((!buyingInApp)) {
						IAP.purchaseNonconsumableProduct (inAppPurchaseID2, (didSucceed, error) => {
								
								Debug.Log ("purchasing product " + inAppPurchaseID2 + " result: " + didSucceed);
					
								if (!didSucceed) {
					
										UIManager.destroyLoading();
										OnTransactionFailed (inAppPurchaseID2);
					
										Debug.Log ("purchase error: " + error);
								} else {
										UIManager.destroyLoading();
										PlayerPrefs.SetInt (inAppPurchaseID2, 1);
										OnTransactionCompleted (inAppPurchaseID2);
								}
						});
						buyingInApp = true;
				}

		}

		/// <summary>
		/// Same flow for the all-products id taken from UIManager.inAppIDAll in Awake. Here
		/// OnTransactionCompleted runs before the loading view is removed and before the
		/// PlayerPrefs flag is set.
		/// </summary>
		private void buyPurchaseAllProduct ()
		{

				UIManager.showLodingView ();
				
				Debug.Log ("buyPurchaseAllProduct!!!");
				
				
				if ((!buyingInApp)) {
						IAP.purchaseNonconsumableProduct (inAppPurchaseIDAll, (didSucceed, error) => {
								
								Debug.Log ("purchasing product " + inAppPurchaseIDAll + " result: " + didSucceed);
					
								if (!didSucceed) {
										UIManager.destroyLoading();
										OnTransactionFailed (inAppPurchaseIDAll);
					
										Debug.Log ("purchase error: " + error);
								} else {


										OnTransactionCompleted (inAppPurchaseIDAll);
										UIManager.destroyLoading();
										PlayerPrefs.SetInt (inAppPurchaseIDAll, 1);
								}
						});
						buyingInApp = true;
				}

		}

		/// <summary>
		/// The callback runs for each restored product id and passes it to OnRestorationCompleted
		/// and then to UIManager.RestorePurchasePrefs.
		/// </summary>
		void restorePurchases ()
		{

				UIManager.showLodingView ();
				
				Debug.Log ("Restore Purcharse");
				
				
				if ((!buyingInApp)) {
						IAP.restoreCompletedTransactions ((productId) => {
								
									Debug.Log ("restored purchased product: " + productId);
									
									UIManager.destroyLoading();
									OnRestorationCompleted (productId);
									UIManager.RestorePurchasePrefs (productId);
						});
						buyingInApp = true;
				
				}
			
		}


		/// <summary>
		/// Loads the circular image from Resources, using the product id as the file name under the
		/// store sprites folder.
		/// </summary>
		void changeSpriteIndividualBanner ()
		{
				UI2DSprite banner = btnPurchaseIndividual.transform.FindChild ("imagen_circular").GetComponent<UI2DSprite> ();
				Sprite spriteIn = Resources.Load<Sprite>("Sprites/tienda/imagenes_circulo/" + inAppPurchaseID);
				
				banner.sprite2D = spriteIn;
				
				banner.MakePixelPerfect ();
	
		}

		void changeTexture (Texture2D texture, bool isError)
		{
				// The spinner is removed whether or not the download failed. Only a successful
				// texture replaces the image.
				DestroyObject(btnPurchaseIndividual.transform.FindChild("imagen_circular/spin").gameObject);

				if (!isError) {
						UITexture banner = btnPurchaseIndividual.transform.FindChild ("imagen_circular").GetComponent<UITexture> ();
						banner.mainTexture = texture;
						banner.MakePixelPerfect ();
						Debug.Log ("**PPPP**** " + texture.name);
				}
		}

		void changeTexture2 (Texture2D texture, bool isError )
		{
				DestroyObject(btnPurchaseIndividual2.transform.FindChild("imagen_circular/spin").gameObject);
				
				if (!isError) {
						UITexture banner = btnPurchaseIndividual2.transform.FindChild ("imagen_circular").GetComponent<UITexture> ();
						banner.mainTexture = texture;
						banner.MakePixelPerfect ();
						Debug.Log ("**PPPP2**** " + texture.name);
				}
		}
		
		/// <summary>
		/// Stops pending downloads and slides the pop-up back to its start y, then calls
		/// destroyObject on this object when the tween ends. When the main pop is active, it slides
		/// back with the same completion call.
		/// </summary>
		protected virtual void touchCancel ()
		{
				if(SingletonGameObject<RemoteTextureManagerOld>.Instance!=null){
						SingletonGameObject<RemoteTextureManagerOld>.Instance.Stop ();
				}
				iTween.MoveTo (popUp, iTween.Hash ("y", positionInitial, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "destroyObject", "oncompletetarget", gameObject));

				if (uiManager.menuPopActivo) {
						iTween.MoveTo (popUpPrin, iTween.Hash ("y", positionInitial2, "time", 0.7f, "islocal", true, "easetype", "easeInBack", "oncomplete", "destroyObject", "oncompletetarget", gameObject));
				}
		}

		
		protected virtual void destroyObject ()
		{
			
				Debug.Log ("EL OBJETO DESTRUIDO ES :"+gameObject.name);
				Destroy (gameObject);
			
		}

		/// <summary>
		/// Only one info pop-up is shown at a time. If one tagged popUpInfo already exists, the new
		/// message is dropped and only logged.
		/// </summary>
		private void showPopUpInfo (string textInfo)
		{

				if (GameObject.FindWithTag ("popUpInfo") == null) {
						
						UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
						uiManager.instanciatePopUp ("popUpInfo", textInfo);

				} else {

						Debug.Log ("popUp Lanzado!!!");

				}

		}

		/// <summary>
		/// Buttons stay unclickable until product data is ready; then each spinner is removed and
		/// each BoxCollider enabled. Prices are written only when payment.showPrice is the string
		/// "1". Titles go through setMultiline.
		/// </summary>
		private void OnInitializationCompleted ()
		{

				Debug.Log ("*** OnInitializationCompleted");

				DestroyObject (spinRestore);

				popUp.transform.FindChild ("restoreText").GetComponent<UILabel> ().text = LocalizationManager.getInstance ().GetText ("restore_purchase");

				IAPProduct productLocal = null;

				if (inAppPurchaseID != string.Empty && !UIManager.HasBought (inAppPurchaseID)) {

						DestroyObject (spinIndividual);

						productLocal = UIManager.GetProduct (inAppPurchaseID);

						if (payment.showPrice == "1") {
								priceLabelIndividual.text = productLocal.price;
						}

						descLabelIndividual.text = setMultiline (productLocal.title, productLocal.productId);
						//enabled Component
						btnPurchaseIndividual.GetComponent<BoxCollider> ().enabled = true;
						
				}


				if (inAppPurchaseID2 != string.Empty && !UIManager.HasBought (inAppPurchaseID2)) {

						DestroyObject(spinIndividual2);
						
						productLocal = UIManager.GetProduct (inAppPurchaseID2);
						
						if (payment.showPrice == "1") {
								priceLabelIndividual2.text = productLocal.price;
						}

						descLabelIndividual2.text = setMultiline (productLocal.title, productLocal.productId);
						//enabled Component				
						btnPurchaseIndividual2.GetComponent<BoxCollider> ().enabled = true;
						
				}

		
				DestroyObject (spinPurchaseAll);
				productLocal = UIManager.GetProduct (inAppPurchaseIDAll);

				if (payment.showPrice == "1") {
						priceLabelAll.text = productLocal.price;
				}
		
				//enabled Component
		btnPurchaseAll.GetComponent<BoxCollider> ().enabled = true;
				// The banner sprite is chosen by the name of the loaded language. When no sprite
				// exists for that language, the English one is used.
				Sprite spriteAll = Resources.Load<Sprite> ("Sprites/tienda/banner_all_" + LocalizationManager.getInstance ().getLanguageLoaded ());
		
				UI2DSprite bannerAll = btnPurchaseAll.transform.FindChild ("imagenTextAll").GetComponent<UI2DSprite> ();
		
				if (spriteAll == null) {
						spriteAll = Resources.Load<Sprite> ("Sprites/tienda/banner_all_English");
				}
				
				bannerAll.sprite2D = spriteAll;



                         		bannerAll.MakePixelPerfect ();


				AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.STORE, null);
		}
		private void OnInitializationFailed ()
		{
				
				Debug.Log ("*** OnInitializationFailed ");
				showPopUpInfo (LocalizationManager.getInstance ().GetText ("conection_store_failed"));

		}
		

		/// <summary>
		/// args is the purchased product id. Buying the all-products id also stops ad serving. A
		/// null id falls back to inAppPurchaseID and leaves buyingInApp unchanged.
		/// </summary>
		private void OnTransactionCompleted (string args)
		{
				Debug.Log ("*** OnTransactionCompleted");

				if (args != null) {
						
						
						if (args == inAppPurchaseIDAll) {
								GAdsLibManager.StopServingAds ();
						}


						IAPProduct product = UIManager.GetProduct (args);
						buyingInApp = false;
						UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
						if (product != null) {
								uiManager.purcharseDone (product.productId);
						}
				} else {
						UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
						uiManager.purcharseDone (inAppPurchaseID);
				}
	
				AnalyticsManager.GetInstance().TrackPurchaseOk(args);

				touchCancel ();
				
				showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_done"));

		}
		
		/// <summary>
		/// Reports the cancel, shows the failure message and clears buyingInApp so another purchase
		/// can start. The pop-up stays open.
		/// </summary>
		private void OnTransactionFailed (string args)
		{


				AnalyticsManager.GetInstance().TrackPurchaseCancel(args);

			Debug.Log ("*** OnTransactionFailed");

				showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));

				buyingInApp = false;
		}

		/// <summary>
		/// Runs once for each restored product id. It does the same bookkeeping as
		/// OnTransactionCompleted, without the ad or analytics calls, then closes the pop-up.
		/// </summary>
		private void OnRestorationCompleted (string args)
		{
				Debug.Log ("*** OnRestorationCompleted");

				if (args != null) {
						
						IAPProduct product = UIManager.GetProduct (args);

						buyingInApp = false;
						UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
						if (product != null) {
								uiManager.purcharseDone (product.productId);
						}
				} else {
						UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
						uiManager.purcharseDone (inAppPurchaseID);
				}

				touchCancel ();
				
				showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_done"));
		}
		
		/// <summary>
		/// Shows the failure message and clears buyingInApp.
		/// </summary>
		private void OnRestorationFailed (object sender, EventArgs args)
		{
				Debug.Log ("*** OnRestorationFailed");
				
				showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));

				buyingInApp = false;
		}

		/// <summary>
		/// Breaks the title after the first matching key so that it wraps to two lines. A null
		/// title is replaced by the localized text for the product id. Keys are tried in order and
		/// the loop stops at the first match, so longer phrases come before their prefixes. For
		/// example, "Unlock all levels" matches "Unlock all" and becomes "Unlock all" and "levels"
		/// on two lines, not "Unlock" and "all levels". If a key has no space after it, Replace
		/// changes nothing but the search still stops.
		/// </summary>
		private string setMultiline (string text, string productIdentifier)
		{


				string title = text;

				//Arregla un problema cuando no encuentra el titulo de la compra intrinca 
				//retornándolo del localization
				if (title == null) {
					
						Debug.Log ("setMultiline..con Text NULL.!!!");
						title = LocalizationManager.getInstance ().GetText (productIdentifier);
				}

				string[] keys = {"Unlock all","Unlock access","Unlock","Desbloquea acceso","Desbloquea"};


				bool find = false;


				for (int i = 0; i < keys.Length && !find; i++) {

						string key = keys[i];


						if(title.Contains(key)){
					
							title = title.Replace (key+" ", key + "\n");

							find = true;

						}

				}


				
				return title;
		}
}
