/*
 * Destroys its own GameObject when cleanJabon is called.
 */
using UnityEngine;

public class ManagerBurbujaJabon : MonoBehaviour {

    private UI2DSprite jabonSprite;

	// Use this for initialization
	void Start () {
        
	}
    public void cleanJabon()
    {
        Destroy(this.gameObject);
    }

}
