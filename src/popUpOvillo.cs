/*
 * When closed, this pop-up asks ManagerOvillo to schedule the drawer animation and then destroys
 * itself; confirming does the same as cancelling.
 */
using UnityEngine;

public class popUpOvillo : PopUpHome {

	protected override void destroyObject(){

		GameObject.Find ("UI Root").GetComponent<UIRootScene3b>().managerOvillo.closePopUp ();
		Destroy (this.gameObject);
	}

	protected override void touchConfirm(){
		this.touchCancel ();
	}
}
