/*
 * Passes the Android ads config URL to GAdsLibManager when the object starts.
 */
using UnityEngine;

public class StartAds : MonoBehaviour 
{
	#region Declarations

	public string urlAndroid;

	#endregion

	#region MonoBehaviour

	private void Start()
	{
		GAdsLibManager.LoadAdsConfig(urlAndroid);
	}

	#endregion
}
