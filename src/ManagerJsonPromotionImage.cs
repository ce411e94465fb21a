/*
 * Shows a remote promotion button. Start runs the Configure coroutine. Configure downloads a JSON
 * config and reads its url and id into the public fields. It fetches the image through
 * RemoteTextureManager only when PlayerPrefs holds 0 for that id. The texture callback then puts
 * the image on the button, hands the id to the button's PurchaseProomotionImage component, and
 * reveals and animates it.
 */
using System.Collections;
using UnityEngine;

using LitJson;
using System.Collections.Generic;
using System;

public class ManagerJsonPromotionImage : MonoBehaviour {
	#region fields

	private const string key_url = "url";
	private const string key_id = "id";


	private Texture2D textureButton;
	bool initialized = false;
	private string ImageUrl;

	public string url;

	public string idCompra;

	public GameObject button;

	public GameObject fill;


	#endregion


	private void Start ()
	{


		StartCoroutine ("Configure");
	}

	private IEnumerator Configure ()
	{
		
		// The current file time is appended as a query value, so each request URL differs. This
		// local url shadows the public url field, which is set only from the JSON.
		string url = "http://promo-config.example/PromotionImage_Android.json?NoCache=" + System.DateTime.Now.ToFileTime ();

		
		WWW www = new WWW (url);
		Debug.Log ("URL " + url);

		float elapsedTime = 0.0f;


		// Polls once per frame. elapsedTime adds up scaled frame time, so the wait ends after
		// about 10 seconds of game time and leaves isDone false.
		while (!www.isDone) {

			elapsedTime += Time.deltaTime;

			if (elapsedTime >= 10.0f) {
				break;
			}

			yield return null;

		}

		string response = string.Empty;


		// A timeout and a download error take the same path, and response stays empty.
		if (!www.isDone || !string.IsNullOrEmpty (www.error)) {
			Debug.LogError (string.Format ("Fail Whale!\n{0}", www.error));
		} else {
			Debug.Log ("Correct Remote File!");
			response = www.text;
		}



		Dictionary<string, string> buttonConf = JsonMapper.ToObject<Dictionary<string, string>> (response);

		yield return new WaitForSeconds (2.0f);

		parseJsonButton (buttonConf);


	}

	private void parseJsonButton (Dictionary<string, string> config)
	{

		if (config == null) {
			return;
		}
		string aux = null;

	    if (config.TryGetValue (key_url, out aux)) {
			url = aux;
		}

		if (config.TryGetValue (key_id, out aux)) {
			idCompra = aux;
		}

		// Both keys must be present. PlayerPrefs.GetInt returns 0 for a missing key, so an id
		// never marked as bought shows the offer. PurchaseProomotionImage stores 1 under the id
		// after a successful purchase, which keeps the offer hidden on later runs.
		if (idCompra != null && url != null) {
			int bought = PlayerPrefs.GetInt (idCompra);

			if (bought == 0) {
				downloadButtonImage ();
			}

		}

	}

	private void downloadButtonImage ()
	{

		SingletonGameObject<RemoteTextureManager>.Instance.GetTexture (url, remoteTextureCallback);

	}

	private void remoteTextureCallback (Texture2D texture, bool isError)
	{
		// On error nothing is assigned and the button and fill keep their current active state.
		if (!isError) {
			this.textureButton = texture;
			initialized = true;
			button.GetComponent<UITexture>().mainTexture = textureButton;
			button.GetComponent<PurchaseProomotionImage>().id = idCompra;
			fill.SetActive(true);
			button.SetActive(true);

			Animator animator = button.GetComponent<Animator>();

			animator.Play("Do_In");


			AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.OFFER, idCompra);

		}
	}

}
