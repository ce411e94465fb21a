using UnityEngine;
using System.Collections.Generic;

public class ManagerBoteCrema : MonoBehaviour {


    private static Dictionary<string, int> nt;
    

	// Use this for initialization
	void Start () {
        
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Each cream blob that leaves the jar gets one more step of cream shown.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        string dif = collision.gameObject.tag;
        switch (dif)
        {
            case "crema":
                
                ManagerCrema crema = collision.gameObject.GetComponent<ManagerCrema>();
                crema.showCrema();
                break;
        }
    }
}
