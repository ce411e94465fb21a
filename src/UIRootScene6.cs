/*
 * Runs the final scene. Start adds the Android button set under uiRoot, fills the name texts and
 * calls startedScene, and Update refreshes those texts every frame. Escape returns to the home
 * scene. takeScreenShotFromCamera renders cameraPhoto to a screen-sized texture, writes it as PNG
 * to screenshot.png under persistentDataPath and returns that path. The save-result handlers show
 * localized popups.
 */
using UnityEngine;
using System;

using System.IO;


public class UIRootScene6 : UIManager
{
	public Camera cameraPhoto;
	public GameObject text1;
	public GameObject text2;
	public GameObject textAnd;
	public GameObject Botones;
	public GameObject Botones_iOS;
	public GameObject Botones_Android;
	public GameObject uiRoot;
	
	private int resHeight;
	private int resWidth;
	private string _pathImage = "screenshot.png";
	
	void Start ()
	{
		
		// Botones now refers to the new instance, not the prefab set in the inspector.
		Botones = NGUITools.AddChild(uiRoot, Botones_Android);
		
		setNamesFinalScene(text1, text2, textAnd);
		
		startedScene();
		
	}
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Se ha pulsado la flecha");
			UIManager.showLodingView();
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
		}
		setNamesFinalScene(text1, text2, textAnd);
	}
	
	void OnEnable ()
	{
		base.OnEnable ();
	}
	
	void OnDisable ()
	{
	}
	
	public void saveImage ()
	{
	}
	
	public void sendEmail ()
	{
	}
	
	public void backHome ()
	{
		touchHome ();
	}
	
	public void createRate ()
	{
		touchRate ();
	}
	
	void mailComposerFinished (string result)
	{
	}
	
	void saveImageToPhotoAlbumSucceededEvent ()
	{
		instanciatePopUp ("popUpInfo", LocalizationManager.getInstance().GetText("image_saved"));
	}
	
	void saveImageToPhotoAlbumFailedEvent (string error)
	{
		instanciatePopUp ("popUpInfo", LocalizationManager.getInstance().GetText("image_saved_failed"));
	}
	
	void showBebesFinal ()
	{
		// Adds the "capeta_Nombres" prefab as a child of UI Root.
		GameObject nombres = Resources.Load("capeta_Nombres") as GameObject;
		GameObject root = GameObject.Find("UI Root");
		nombres = NGUITools.AddChild(root, nombres);
	}

	public String takeScreenShotFromCamera ()
	{
		string pathImage = System.IO.Path.Combine (Application.persistentDataPath, _pathImage);
		Texture2D screenImage = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);

		RenderTexture renderTexture = new RenderTexture (Screen.width, Screen.height, 0, RenderTextureFormat.Default);
		// The camera must target the render texture before Render, and that texture must be active
		// before ReadPixels. Both are reset afterwards, and the temporary textures are destroyed.
		cameraPhoto.targetTexture = renderTexture;
		cameraPhoto.Render ();
		RenderTexture.active = renderTexture;
		screenImage.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenImage.Apply ();
		System.IO.File.WriteAllBytes (pathImage, screenImage.EncodeToPNG ());
		cameraPhoto.targetTexture = null;
		RenderTexture.active = null;
		Destroy (renderTexture);
		Destroy (screenImage);
		return pathImage;
	}
}
