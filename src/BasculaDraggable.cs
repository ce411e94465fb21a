/*
 * Draggable menu item for the scale: dropping it re-shows its sprite, and activating it hides all
 * UI, toggles camera status 3 and plays Hide.
 */
using UnityEngine;

public class BasculaDraggable : MenuItemDraggable
{

	private GameObject myGameObject;
	private UI2DSprite myUI2DSprite;
	private GameObject uiRoot;
	private UIRootScene2 uiRoot2;
	private GameObject bascula;

	
	/// <summary>
	/// The scene lookups run before base.Start, so the UI Root components are cached before the
	/// base class starts.
	/// </summary>
	protected override void Start ()
	{
		uiRoot = GameObject.Find ("UI Root");
		
		uiRoot2 = uiRoot.GetComponent<UIRootScene2> ();
		
		bascula = GameObject.Find ("m_bascula");
		
		myGameObject = gameObject;
		myUI2DSprite = myGameObject.GetComponent<UI2DSprite> ();
		
		base.Start ();
	}
	
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		myUI2DSprite.enabled = true;
		
		base.OnDragDropRelease (surface);
	}
	
	/// <summary>
	/// Lets other code run the same release path as a real drop, including re-enabling the sprite.
	/// </summary>
	public void forceOnDragRelease (GameObject surface)
	{
		OnDragDropRelease (surface);
	}
	
	/// <summary>
	/// Switches the camera to status 3, or to 0 if it is already 3, then plays Hide.
	/// </summary>
	public void ActivarBascula ()
	{
		// Everything is hidden first, so the camera change starts from a cleared UI.
		uiRoot2.hideAll ();
		

		if (uiRoot2.statusCamera != 3) {
			uiRoot2.setStatusCamera (3);
		} else {
			uiRoot2.setStatusCamera (0);
		}
		
		myGameObject.GetComponent<Animator> ().Play ("Hide");
	}
	
}
