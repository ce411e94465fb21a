using UnityEngine;

/// <summary>
/// Animation-event target that forwards the screen's enter and exit ends to the stethoscope
/// manager.
/// </summary>
public class PantallaEstetoscopio : MonoBehaviour {

	public ManagerEstetoscopio managerDestino;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void finishAnimationEnter(){
		managerDestino.finishEnterAnimation ();
	}

	void finishAnimationExit(){
		managerDestino.finishExitAnimation ();
	}

}
