using UnityEngine;

public class ControlScene : MonoBehaviour {

	/// <summary>
	/// Static and 0 by default; it must be set before this scene loads.
	/// </summary>
	protected static int nextScene;

	// Use this for initialization
	void Start () {
		// Frees unused assets, then loads the scene whose index is held in nextScene.
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel (nextScene);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
