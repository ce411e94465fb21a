using UnityEngine;

public class ManagerColliderJabon : MonoBehaviour {
    private float time;
    public int maxBurbujas;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        time += Time.deltaTime;
        // About once a second, at most one bubble is removed, the oldest child first, while the
        // count is above maxBurbujas.
        if (time > 1f) {
            this.limpiarJabon();
        }
	}

    private void limpiarJabon(){
        time = 0;
        if (this.transform.childCount > maxBurbujas) {
            Destroy(gameObject.transform.GetChild(0).gameObject);
        }
    }
}
