/*
 * Opens the app-store URL of a target app: OpenApp passes "false" to OpenAppPluginCallback, which
 * parses it and opens appTargetAppstoreUrl whenever the result is false.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class OpenAppButton : MonoBehaviour {

	public string appTargetAppstoreUrl;
	public string appTargetUrlScheme;
	
	[DllImport ("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);
	[DllImport ("__Internal")]
	private static extern void UtilIOSPlugin_OpenAppWithUrlScheme(string closedMethod, string urlScheme);

	public void OpenApp(){
		Debug.Log("LLAMA AL OPENAPPBUTTON");
		OpenAppPluginCallback ("false");
	}
	
	public void OpenAppPluginCallback(string response){
		// bool.Parse throws on text other than true or false.
		bool success = bool.Parse (response);
		Debug.Log ("OpenAppPluginCallback "+response);

		if (!success) {
			Application.OpenURL(appTargetAppstoreUrl);		
		}
	}
}
