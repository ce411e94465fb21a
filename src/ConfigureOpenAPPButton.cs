/*
 * Keeps an open-app button hidden and unclickable until the shared ManagerJsonOpenAppButton
 * answers, then shows it with the downloaded texture and target URLs, or destroys it when this
 * scene's flag is false.
 */
using UnityEngine;

public class ConfigureOpenAPPButton : MonoBehaviour {

	public UITexture buttonTexture;
	public BoxCollider buttonCollider;
	public OpenAppButton button;

	// Use this for initialization
	void Start () {
		buttonTexture.alpha = 0;
		buttonCollider.enabled = false;
		SingletonGameObject<ManagerJsonOpenAppButton>.Instance.waitForData(managerCallback);
	}

	void managerCallback(bool initialized)
	{
		if(initialized)
		{
			// The list is filled in the manager's scene key order, so the build index of the
			// loaded level picks its flag.
			bool showInScene = SingletonGameObject<ManagerJsonOpenAppButton>.Instance.buttonInScenes[Application.loadedLevel];
			if(showInScene)
			{
				buttonTexture.mainTexture = SingletonGameObject<ManagerJsonOpenAppButton>.Instance.textureButton;
				buttonTexture.MakePixelPerfect();
				button.appTargetAppstoreUrl = SingletonGameObject<ManagerJsonOpenAppButton>.Instance.appTargetAppstoreUrl;
				button.appTargetUrlScheme = SingletonGameObject<ManagerJsonOpenAppButton>.Instance.appTargetUrlScheme;
				buttonTexture.alpha = 1;
				buttonCollider.enabled = true;
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
