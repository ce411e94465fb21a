/*
 * Downloads images by URL through WWW coroutines and returns them as Texture2D through callbacks,
 * with a variant that also hands back the GameObject the image was requested for. Each request
 * stores its URL in _path, and the coroutine reads it on its first step, which Unity runs inside
 * StartCoroutine, so a later request does not change an earlier one's URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoteTextureManager : SingletonGameObject<RemoteTextureManager> 
{
	public delegate void loadedTexture(Texture2D texture, bool isError);
	public delegate void loadedTextureForButton(Texture2D texture, bool isError, GameObject button);
	

	private string _path;

	
	public void Initialize()
	{
	

	}
	
	
	public static bool exists 
	{
		get 
		{
			return SingletonGameObject<RemoteTextureManager>.Instance != null;
		}
	}
	
	public void LoadTexture(string path, loadedTexture callback)
	{
		_path = path;
		StartCoroutine("LoadTex", callback);
	}

	public void GetTexture(string path, loadedTexture callback)
	{
		_path = path;
		StartCoroutine("LoadTex", callback);
	}

	public void GetTextureForButton(string path, loadedTextureForButton callback, GameObject button)
	{
		_path = path;
		StartCoroutine(LoadTexForButton(callback, button));	
	}

	/// <summary>
	/// On error the callback gets null and true. On success a new ARGB32 texture with trilinear
	/// filtering and clamped wrapping receives the image, is applied and is passed with false. The
	/// request is disposed either way.
	/// </summary>
	private IEnumerator LoadTex(loadedTexture callback)
	{
		WWW www = new WWW(_path);
		yield return www;
		if (!string.IsNullOrEmpty(www.error) ) {
			callback(null, true);
			Debug.Log("Load TExError: " + www.error );
		} else  {
			Debug.Log ("Load TEx2 "+ www.texture );
			Texture2D texCar = null;
            texCar = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			texCar.filterMode = FilterMode.Trilinear;
			texCar.wrapMode = TextureWrapMode.Clamp;
			www.LoadImageIntoTexture(texCar);
			if (texCar == null) 
			{
				Debug.Log("Can't find texCar");
				callback(null, true);
			} else 
			{
				Debug.Log("Find texCar");
			}
		
			texCar.Apply();
			callback(texCar, false);
		}
		www.Dispose();
	}

	/// <summary>
	/// Same flow as LoadTex, but the texture keeps its default filter and wrap, and the button is
	/// returned so the caller can match the result to it.
	/// </summary>
	private IEnumerator LoadTexForButton(loadedTextureForButton callback, GameObject button)
	{
		WWW www = new WWW(_path);
		yield return www;
		if (!string.IsNullOrEmpty(www.error) ) {
			callback(null, true, button);
			Debug.Log("Load TExError: " + www.error );
		} else  {
			Texture2D texCar = null;
            texCar = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			www.LoadImageIntoTexture(texCar);
			if (texCar == null) 
			{
				Debug.Log("Can't find texCar");
				callback(null, true, button);
			} else 
			{
				Debug.Log("Find texCar");
			}
			
			texCar.Apply();
			callback(texCar, false, button);
		}
		www.Dispose();
	}
	
	public void Stop()
	{
		// Cancels every pending load on this object, so their callbacks never run.
		StopAllCoroutines();
	}
}
