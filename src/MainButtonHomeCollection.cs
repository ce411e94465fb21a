/*
 * Loads the home scene; the first call also stores the HomeCollectionFirstTime flag, and both
 * branches load the same scene.
 */
using UnityEngine;

public class MainButtonHomeCollection : MonoBehaviour {

	private bool firsTime;

	public void goToHome(){
		if(!PersistenceManager.GetExecBool("HomeCollectionFirstTime"))
		{
			PersistenceManager.SaveExecBool("HomeCollectionFirstTime", true);
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
		}
		else
		{
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
		}
	}
	void LoadLevel(string _level)
	{
		
		Application.LoadLevel(ScenesConstants.SCENE_HOME);	
	}
}
