using UnityEngine;

public class DestroyAfterAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Private, so only reachable by name, such as from an animation event or SendMessage at the
    /// end of a clip.
    /// </summary>
    private void finishAnimation()
    {
        Debug.Log("EL OBJETO DESTRUIDO ES :" + gameObject.name);
        Destroy(this.gameObject);
    }
}
