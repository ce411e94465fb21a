/*
 * Single-callback texture loader: GetTexture stores the URL and starts LoadTex, which downloads it
 * with WWW and passes the result to the callback.
 */
using UnityEngine;
using System.Collections;

public class RemoteTextureManagerOld : SingletonGameObject<RemoteTextureManagerOld> {

	public delegate void loadedTexture(Texture2D texture, bool isError);
	
	private string _path;

	public void GetTexture(string path, loadedTexture callback)
	{
		_path = path;
		StartCoroutine("LoadTex", callback);
	}

	/// <summary>
	/// On error the callback gets a null texture and isError.
	/// </summary>
	private IEnumerator LoadTex(loadedTexture callback)
	{
		Debug.Log ("Load TEx" + _path);
		WWW www = new WWW(_path);
		yield return www;
		if (!string.IsNullOrEmpty(www.error) ) {
			Debug.Log("Load TExError: " + www.error );
			callback(null, true);
		} else  {
			Debug.Log ("Load TEx2 "+ www.texture );
			Texture2D texCar = null;
            // On success a 512x512 ARGB32 texture with trilinear filtering and clamped wrapping
            // receives the image, is applied and is reported with false.
            texCar = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			texCar.filterMode = FilterMode.Trilinear;
			texCar.wrapMode = TextureWrapMode.Clamp;
			www.LoadImageIntoTexture(texCar);
			if (texCar == null) 
			{
				Debug.Log("Can't find texCar");
			} else 
			{
				Debug.Log("Find texCar");
			}
		
			texCar.Apply();
			callback(texCar, false);
		}
	}

	public void Stop()
	{
		Debug.Log("STOPPP");
		// Pending downloads are cancelled, so their callbacks never fire.
		StopAllCoroutines();
	}
}
