/*
 * Downloads a remote JSON configuration for the open-app button, then the button image, and hands
 * the results to callers through waitForData. waitForData runs a coroutine that answers at once
 * when already initialized; otherwise it starts Configure and polls each frame for up to ten
 * seconds. Configure fetches the JSON, fills the public fields and per-scene flags, and requests
 * the image through RemoteTextureManager. Only a successful texture callback sets initialized, so
 * callers receive false if that does not happen within the wait.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ManagerJsonOpenAppButton : SingletonGameObject<ManagerJsonOpenAppButton>
{

	private const string key_openAppButtonImageUrl = "openAppButtonImage";
	private const string key_appTargetAppstoreUrl = "appTargetAppstoreUrl";
	private const string key_appTargetUrlScheme = "appTargetUrlScheme";
	
	/// <summary>
	/// Order matters: one flag per key is appended to buttonInScenes in this order, and consumers
	/// read the list by position.
	/// </summary>
	private string[] keys_scenes = new string[9] {
			 "scene0", "scene1", "scene2", "scene3", "scene3c", "scene4", "scene5", "scene6", "scene3b"};

	private bool initialized;

	private string buttonImageUrl;
	public string appTargetAppstoreUrl;
	public string appTargetUrlScheme;
	public List<bool> buttonInScenes;
	public Texture2D textureButton;

	private void init()
	{
		buttonInScenes = new List<bool>();
		StartCoroutine("Configure");
	}

	public void waitForData(System.Action<bool> callback)
	{
		StartCoroutine("_waitForData", callback);
	}

	IEnumerator _waitForData(System.Action<bool> callback)
	{
		if(initialized)
		{
			callback(true);
		}
		else
		{
			const float TIMER = 10f;
			float timer = 0f;
			
			init();
			
			do
			{
				yield return null;
				timer += Time.deltaTime;
			}
			while(!initialized && timer < TIMER);
			
			callback(initialized);
		}
	}

	private IEnumerator Configure(){
		string url = "http://content.example/MNB2/OpenAppButtonConfigAndroid.json?NoCache="+DateTime.Now.ToFileTime();		
		WWW www = new WWW(url);

		Debug.Log ("URL " + url);

		float elapsedTime = 0.0f;
		
		// Wait for download to complete
		while(!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			// Gives up after ten seconds of frame time; the check below then logs the failure and
			// leaves the response empty.
			if (elapsedTime >= 10f)
			{
				break;
			}
			yield return null;
		}

		string response = string.Empty;

		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(string.Format("Fail Whale!\n{0}", www.error));
		}
		else
		{
			Debug.Log("Correct Remote File!");
			response =  www.text;
		}
		
		Dictionary<string,string> buttonConf = JsonMapper.ToObject<Dictionary<string,string>> (response);
		parseJsonButton (buttonConf);
		downloadButtonImage ();
	}

	private void parseJsonButton(Dictionary<string,string> config){

		if (config == null) {
			return;		
		}

		string val;

		if (config.TryGetValue (key_appTargetAppstoreUrl, out val)) {
			appTargetAppstoreUrl=val;
		}

		if (config.TryGetValue (key_appTargetUrlScheme, out val)) {
			appTargetUrlScheme=val;
		}

		if (config.TryGetValue (key_openAppButtonImageUrl, out val)) {
			buttonImageUrl=val;
		}

		bool inScene;

		foreach(string scene in keys_scenes){
			inScene=false;
			if (config.TryGetValue (scene, out val)) {
				// A present value goes through bool.Parse, so only true or false text is accepted;
				// a missing scene key stays false.
				inScene = bool.Parse(val);
			}
			buttonInScenes.Add(inScene);
		}
	}

	private void downloadButtonImage(){
		SingletonGameObject<RemoteTextureManager>.Instance.GetTexture (buttonImageUrl, remoteTextureCallback);
	}

	private void remoteTextureCallback(Texture2D texture, bool isError){

		if (!isError)
		{
			textureButton = texture;
			// Set only here, after the image arrives, which is what the polling loop in
			// _waitForData waits for.
			initialized = true;						
		}
	}	
}
