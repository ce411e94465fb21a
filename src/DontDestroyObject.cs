/*
 * Marks this object to survive scene loads as soon as it wakes.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour {

	void Awake () {
        DontDestroyOnLoad(gameObject.transform);	
	}

    
}
