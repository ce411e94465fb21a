/*
 * On every enable, builds a key from the grandparent and parent object names and looks up a parsed
 * payment. It destroys this lock when no payment exists, or when that payment's bundle, its group
 * or the all-items purchase is owned.
 */
using UnityEngine;

public class LockedButton : MonoBehaviour {
	private string ID;
	private Payment paymentButton;
	private string inAppPurchaseIDAll;
	
	void OnEnable(){
		inAppPurchaseIDAll = UIManager.inAppIDAll;
		
		// For example, grandparent "Shop" and parent "Item3" give the key "Shop_Item3".
		ID = this.transform.parent.parent.gameObject.name;
		ID = ID + "_" + this.transform.parent.gameObject.name;
		
		bool hasParsedPayment = SingletonGameObject<ManagerPayment>.Instance.paymentsParsed.TryGetValue(ID, out paymentButton);
		if(!hasParsedPayment || UIManager.HasBought(paymentButton.bundleId) || UIManager.HasBought(paymentButton.bundleIdGroup) || UIManager.HasBought(inAppPurchaseIDAll)){
			Debug.Log("EL OBJETO DESTRUIDO ES :"+this.gameObject.name);
			Destroy(this.gameObject);
		}
	}
	
	public Payment GetPayment () { return paymentButton; }
}
