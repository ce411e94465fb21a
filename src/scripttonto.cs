/*
 * Provides a static helper that logs an object's name before destroying it, and logs a message
 * when this component itself is destroyed.
 */
using UnityEngine;

public class scripttonto : MonoBehaviour {
		
	void Start () {}
	
	public static void DestroyObjectOverride(UnityEngine.Object go){
		
	Debug.Log("EL OBJETO DESTRUIDO ES :"+go.name);
	Destroy (go);	
		
	}
	
	void OnDestroy() {
						Debug.Log("                                          LA MADRE SE HA DESTRUIDO");
						

    }
	
	void FixedUpdate () {}
}
