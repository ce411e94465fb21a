/*
 * A locked button that opens the store. Awake sizes its BoxCollider to the parent's UI2DSprite, or
 * to the parent's BoxCollider when there is no sprite, with zero depth, and anchors it to the
 * parent. showStore passes the payment from the base class's GetPayment to ManagerPayment.
 */
using UnityEngine;

public class PurchaseItem : LockedButton {

	private GameObject uiRoot;

	private void Awake(){

		if(transform.parent.transform.GetComponent<UI2DSprite>() != null){

			Vector2 parentSize = transform.parent.transform.GetComponent<UI2DSprite>().localSize;
			transform.GetComponent<BoxCollider>().size = new Vector3(parentSize.x, parentSize.y, 0);
			transform.GetComponent<UIAnchor>().container = transform.parent.gameObject;

		}else{

			Vector3 parentSize = transform.parent.transform.GetComponent<BoxCollider>().size;
			transform.GetComponent<BoxCollider>().size = new Vector3(parentSize.x, parentSize.y, 0);
			transform.GetComponent<UIAnchor>().container = transform.parent.gameObject;

		}

	}

	void Start () {

			uiRoot = GameObject.Find("UI Root");
		
	}
	
	public void showStore (){

		SingletonGameObject<ManagerPayment>.Instance.ShowStore(GetPayment());

	}

	public void OnReleaseStore(){
		Debug.Log( "***OnReleaseStore: " );
	}

}
