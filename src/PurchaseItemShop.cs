/*
 * A store button whose Payment is looked up by the GameObject's name in
 * ManagerPayment.paymentsParsed when it is enabled. showStore opens the store with that Payment.
 * The object is destroyed when no entry exists or the all-products id is already bought.
 */
using UnityEngine;

public class PurchaseItemShop : MonoBehaviour { 

	private string ID; 
	private  Payment paymentButton;

	private string inAppPurchaseIDAll;
	
	private GameObject uiRoot;

	// Use this for initialization 
	void Start () { 
		uiRoot = GameObject.Find("UI Root");
	} 
	 
	// Update is called once per frame 
	void Update () { 
		// Destroys only this component once the bundle is bought, so the GameObject stays.
		if (UIManager.HasBought (inAppPurchaseIDAll)) {
			Destroy(this);
		}
	} 

	public void showStore (){

		SingletonGameObject<ManagerPayment>.Instance.ShowStore(paymentButton);

	}

	void OnEnable (){
		inAppPurchaseIDAll = UIManager.inAppIDAll;
		 ID=  gameObject.name;
		bool find =SingletonGameObject<ManagerPayment>.Instance.paymentsParsed.TryGetValue (ID, out paymentButton);
		if ((find == false)
		    || (UIManager.HasBought (inAppPurchaseIDAll))) {
			Debug.Log ("EL OBJETO DESTRUIDO ES :"+gameObject.name);
			Destroy (gameObject);
		} 

		Debug.Log ("****** "+paymentButton.id);
	}
} 
