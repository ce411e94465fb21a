/*
 * A talc tool. On drag start it records its position, rotates and spawns a particle child from
 * Resources. On release the particles are detached to the UI root, play their hide animation and
 * are destroyed 2.5 s later, and the tool returns to its start position.
 */
using UnityEngine;

public class TalcoDraggable : MenuItemDraggable {
	
	GameObject myGameObject;

    private GameObject talcoParticulas;
	private Vector3 originalScale;
	private Vector3 posStart;
    private GameObject _uiRoot;

    #region Monobehaviour
    // Use this for initialization
    protected override void Start() { 
        _uiRoot = GameObject.Find("UI Root");
        myGameObject = this.gameObject;

        base.Start();
    }
	#endregion 
	
	protected override void OnDragDropStart () {
		posStart = transform.localPosition;
		base.OnDragDropStart ();
		Quaternion localRotation = transform.localRotation;
		localRotation.z = 90;
		transform.localRotation = localRotation;
		talcoParticulas = NGUITools.AddChild (myGameObject, Resources.Load ("Prefabs/particula_talco") as GameObject);
	}

	protected override void OnDragDropRelease (GameObject surface) {
		myGameObject.transform.localRotation = Quaternion.identity;
		talcoParticulas.transform.parent = _uiRoot.transform;
		Invoke ("destroy", 2.5f);
		talcoParticulas.GetComponent<Animation> ().Play ("particulas_talco_hide");
		base.OnDragDropRelease(surface);
		// The collider stays off until destroy runs 2.5 s later, which re-enables it when it
		// removes the particles.
		myGameObject.GetComponent<BoxCollider> ().enabled = false;
		transform.localPosition = posStart;
		talcoParticulas.GetComponent<AudioSource> ().Stop ();
	}
	private void destroy() {
		Destroy (talcoParticulas);
		myGameObject.GetComponent<BoxCollider> ().enabled = true;
	}
}
