/*
 * finishFadeOut loads the home scene; this component does nothing else.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	public UIManager managerRoot;
	
	private void finishFadeOut() {
		
		Application.LoadLevel (ScenesConstants.SCENE_HOME);
		
	}
}
