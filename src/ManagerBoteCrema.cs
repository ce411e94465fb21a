using UnityEngine;

public class ManagerBoteCrema : MonoBehaviour {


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
        switch (collision.gameObject.tag)
        {
            case "crema":
                
                ManagerCrema crema = collision.gameObject.GetComponent<ManagerCrema>();
                crema.showCrema();
                break;
        }
    }
}
