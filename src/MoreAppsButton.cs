/*
 * Loads the home collection scene when gotoHomeCollection is called.
 */
using UnityEngine;

public class MoreAppsButton : MonoBehaviour {

	void Start () 
	{
	
	}

	public void gotoHomeCollection()
	{
		Application.LoadLevel(ScenesConstants.SCENE_HOMECOLLECTION);
	}


}
