/*
 * On wake, sets this object's UIAnchor horizontal relative offset from the inherited
 * currentSceneCunitaBaby: 1 gives -0.01, 2 gives -1.07 and 3 gives -2.1, while any other value
 * leaves the offset unchanged.
 */
using UnityEngine;

public class TargetRelativeOffset : UIManager {

	GameObject objeto;

	int pagina;

	void Awake()
	{
		objeto = GameObject.Find("UI Root");
		if (currentSceneCunitaBaby == 1) {
			GetComponent<UIAnchor> ().relativeOffset = new Vector2 (-0.01f, 0.0f);
		} else if (currentSceneCunitaBaby == 2) {
			GetComponent<UIAnchor> ().relativeOffset = new Vector2 (-1.07f, 0.0f);
		} else if (currentSceneCunitaBaby == 3) {
			GetComponent<UIAnchor> ().relativeOffset = new Vector2 (-2.1f, 0.0f);
		}
	}
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
