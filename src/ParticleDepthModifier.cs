using UnityEngine;

public class ParticleDepthModifier : MonoBehaviour {

    public int depth;

    #region Monobehaviour
    // Use this for initialization
	void Start () {
        ParticleSystemRenderer psr = gameObject.GetComponent<ParticleSystemRenderer>();
        // Render queue 3000 is Unity's transparent base. The offset orders this particle material
        // among other transparents, e.g. depth 5 gives 3005.
        psr.material.renderQueue = 3000 + depth;
    }
	
	// Update is called once per frame
	void Update () {

	}
    #endregion 
}
