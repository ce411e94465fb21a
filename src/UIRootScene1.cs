/*
 * Sets up in-app purchases for this scene and reacts to presses on its entries. Awake initialises
 * IAP and subscribes restoreAndroid to Google inventory queries, and OnDestroy removes that
 * subscription. Start requests product data and stores the list in productsList when it arrives.
 * SelectMom records the pressed object and may wait for its name animation. checkStatus then opens
 * the store if that object has a nombre/purcharse child with a payment, or else selects it and
 * shows the pop menu. Update loads the special promo pop-up once the collection manager has one
 * that is not yet loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class UIRootScene1 : UIManager
{
    private GameObject momPushed;

    private GameObject uiRoot;

    private UIManager uiManager;

    public GameObject purcharseRubia;
    public GameObject purcharseNegra;

    private bool pushedBtn;

    public ConfigSpecialPromoPopUp specialPromo;


    private static Action<List<IAPProduct>> nm = null;

    private void Awake()
    {

        string publicKeyGoogle = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        IAP.init(publicKeyGoogle);


        UnityEngine.Debug.Log("SE HACE EL INIT DE PRODUCTOS DE UIROOT1");

        GoogleIABManager.queryInventorySucceededEvent += restoreAndroid;
        UnityEngine.Debug.Log("SE SUSCRIBE AL EVENTO");

    }

    private void Start()
    {

        IAP.requestProductData(SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray(), SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray(),(productList) => {
			Debug.Log("Product list received UIROOT1");
			Utils.logObject(productList);
			productsList = productList;
			});


        //MUST BE ADDED to indicate that a new scene has started
        startedScene();

        uiRoot = GameObject.Find("UI Root");

        uiManager = uiRoot.GetComponent<UIManager>();

        pushedBtn = false;
        // Tall layouts, with a manual height above 2700, reset logo_padre to unit scale.
        if (uiRoot.GetComponent<UIRoot>().manualHeight>2700)
        {
            uiRoot.transform.FindChild("logo_padre").localScale = new Vector3(1f, 1f, 1f);
        }

    }
    
    private void Update()
	{
		if (!SingletonGameObject<HomeCollectionManager>.Instance.IsSpecialPopUpLoaded() 
			&& SingletonGameObject<HomeCollectionManager>.Instance.GetSpecialPromoPopUp() != null)
		{  
			specialPromo.LoadPopUp(); 
		}


	}

    
    void OnDestroy()
    {
      
        GoogleIABManager.queryInventorySucceededEvent -= restoreAndroid;
    }

	private void SelectMom (GameObject mom)
	{
		// pushedBtn ignores further presses until checkStatus clears it, including during the
		// one-second wait while the name animation plays.
		if (!pushedBtn)
		{
			pushedBtn = true;
			momPushed = mom;
            //Get Mom scale
            Transform parentMomPUshed = mom.transform.FindChild("nombre");

			if (parentMomPUshed.localScale != Vector3.one) {
				parentMomPUshed.animation.Play();
				
				Invoke("checkStatus",1f); 

			} else {
				
				checkStatus();
			}

            
		}
	}
	private void checkStatus() {

		pushedBtn = false;

		if(momPushed.transform.FindChild("nombre/purcharse") != null) {

            GameObject purcharse = momPushed.transform.FindChild("nombre/purcharse").gameObject;

			Payment payment = null;

			if(purcharse != null) {

                LockedButton lokedbuttonScript = purcharse.GetComponent<LockedButton>();
                if (lokedbuttonScript != null)
                {
                    payment = purcharse.GetComponent<LockedButton>().GetPayment();
                }
                
			}

			if(payment != null) {
				SingletonGameObject<ManagerPayment>.Instance.ShowStore(payment);
			}
		}
		else
		{
			// Choosing a different entry than the last one resets NoMoreBalloon to false;
			// selecting the same one again leaves it unchanged.
			if (selectedMom != momPushed.name)
			{
				Singleton.GetInstance().NoMoreBalloon = false;
			}
			
			selectedMom = momPushed.name;
			currentSceneMami = 0;
			// mostrar el menú
			uiManager.showPopMenu();
		}
	}
    public void restoreAndroid(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        foreach (GooglePurchase purchase in purchases)
        {
            Debug.Log("El pago " + purchase.productId + " se ha realizado y se ha restablecido");
            // Each restored product id is saved as a PlayerPrefs flag with value 1.
            PlayerPrefs.SetInt(purchase.productId, 1);
        }
    }
}
