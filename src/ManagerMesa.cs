/*
 * Drives the feeding table between three modes: nothing chosen, the papilla set-up and the
 * batidora set-up. Dragging an item calls startDragItem, which slides in the matching placemat and
 * moves the other away. Colliding with that placemat calls collisionWith, which switches mode
 * through changeType. The food menu is shown or hidden by tweening the y of its UIAnchor
 * relativeOffset through tweenOnUpdateCallBackDecoracion. Children of the papilla placemat not
 * named after it are switched on in papilla mode and off on reset or when the batidora placemat is
 * chosen.
 */
using UnityEngine;

public class ManagerMesa : MonoBehaviour
{
	/// <summary>
	/// Table mode, which starts as none in Awake.
	/// </summary>
	private enum typeLunch
	{
		none,
		papilla,
		batidora,
	}
	
	private typeLunch currentType;
	
	public GameObject 		papilla;
	public GameObject 		batidora;
	
	public GameObject 		menuAlimentos;
	public GameObject 		mantel_papilla;
	public GameObject 		mantel_batidora;
	public Animator       	animatorBatidora;
	public GameObject		comidaPapilla;
	public GameObject		comidaBatidora;

	void Awake ()
	{
		currentType = typeLunch.none;
	}

	/// <summary>
	/// Returns the blender to idle and hides every child of the papilla placemat except those whose
	/// names contain mantel_papilla.
	/// </summary>
	void resetManteles()
	{
		animatorBatidora.Play("idle");
		
		foreach (Transform child in mantel_papilla.transform)
		{
			if (!child.name.Contains("mantel_papilla"))
				child.gameObject.SetActive(false);
		}
	}
	
	void changeType(typeLunch nextType)
	{
		Debug.Log("*** changeType: " + nextType);
		
		if (nextType == typeLunch.none)
		{
			// Scaling to zero hides the blender food while its collider stays enabled.
			comidaBatidora.transform.localScale = Vector3.zero;
			comidaBatidora.GetComponent<BoxCollider>().enabled = true;
			
			papilla.GetComponent<UI2DSprite>().enabled 	= true;
			batidora.GetComponent<UI2DSprite>().enabled	= true;

			// Tweens the menu offset to y 2 over 0.2 s, and each step calls
			// tweenOnUpdateCallBackDecoracion on this object.
			iTween.ValueTo(menuAlimentos, iTween.Hash("from", menuAlimentos.GetComponent<UIAnchor>().relativeOffset.y, "to",  2f, "time", 0.2f, 
			                                          "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBackDecoracion"));

			// A time of 0 moves both placemats to local x -3000 at once.
			iTween.MoveTo(mantel_papilla, iTween.Hash("x", -3000,	"time", 0f, "islocal", true));
			iTween.MoveTo(mantel_batidora, iTween.Hash("x", -3000,	"time", 0f, "islocal", true));
			
			// Deferred by 0.1 s through Invoke, which looks the method up by name, so renaming
			// resetManteles breaks this call.
			Invoke("resetManteles", 0.1f);
		}
		else if (nextType == typeLunch.papilla)
		{
			// The papilla food is shown at scale 1.4 in x and y, and its collider is enabled.
			comidaPapilla.transform.localScale = new Vector3(1.4f,1.4f,1);
			comidaPapilla.GetComponent<BoxCollider>().enabled = true;

			// The papilla tool sprite is hidden and the batidora one shown, and the batidora
			// branch does the reverse.
			papilla.GetComponent<UI2DSprite>().enabled 	= false;
			batidora.GetComponent<UI2DSprite>().enabled	= true;
			foreach (Transform child in mantel_papilla.transform)
			{
				if (!child.name.Contains("mantel_papilla"))
					child.gameObject.SetActive(true);
			}
		}
		else if (nextType == typeLunch.batidora)
		{
			// For the blender the menu slides to y -1.13 instead of 2.
			iTween.ValueTo(menuAlimentos, iTween.Hash("from", menuAlimentos.GetComponent<UIAnchor>().relativeOffset.y, "to",  -1.13f, "time", 0.2f, 
			                                          "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBackDecoracion"));

			papilla.GetComponent<UI2DSprite>().enabled 	= true;
			batidora.GetComponent<UI2DSprite>().enabled	= false;
			
			animatorBatidora.Play("batidora_enter");
		}
		
		// Stored after whichever branch ran, including none.
		currentType = nextType;
	}
	
	/// <summary>
	/// Called at drag start with the dragged item's placemat. Any object that is neither placemat
	/// resets the table to none.
	/// </summary>
	public void startDragItem(GameObject itemSelected)
	{
		if (itemSelected == mantel_papilla)
		{
			Debug.Log("Mostramos mantel papilla");
			// The chosen placemat slides to local x 0 over 0.5 s while the other jumps off at
			// once.
			iTween.MoveTo(mantel_papilla, iTween.Hash("x", 0,	"time", 0.5f, "islocal", true));
			iTween.MoveTo(mantel_batidora, iTween.Hash("x", -3000,	"time", 0f, "islocal", true));
			iTween.ValueTo(menuAlimentos, iTween.Hash("from", menuAlimentos.GetComponent<UIAnchor>().relativeOffset.y, "to",  2f, "time", 0.2f, 
			                                          "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBackDecoracion"));
			batidora.GetComponent<UI2DSprite>().enabled	= true;
			animatorBatidora.Play("idle");
		}
		else if (itemSelected == mantel_batidora)
		{
			Debug.Log("Mostramos mantel batidora");
			iTween.MoveTo(mantel_batidora, iTween.Hash("x", 0,	"time", 0.5f, "islocal", true));
			iTween.MoveTo(mantel_papilla, iTween.Hash("x", -3000,	"time", 0f, "islocal", true));
			papilla.GetComponent<UI2DSprite>().enabled 	= true;
			Debug.Log ("Name: " + mantel_papilla.name);
			// Choosing the blender hides the papilla placemat's extra children, as resetManteles
			// does.
			foreach (Transform child in mantel_papilla.transform)
			{
				if (!child.name.Contains("mantel_papilla"))
					child.gameObject.SetActive(false);
			}
		}
		else
		{
			Debug.Log("No mostramos ningun mantel");
			changeType(typeLunch.none);
		}
	}
	
	public void collisionWith(GameObject mantel)
	{
		if (mantel == mantel_papilla)
		{
			Debug.Log("Collision mantel papilla");
			changeType(typeLunch.papilla);
		}
		else if (mantel == mantel_batidora)
		{
			Debug.Log("Collision mantel batidora");
			changeType(typeLunch.batidora);
		}
		else
			Debug.Log("No collision");
	}
	
	public void showBatidoraHerramienta()
	{
		batidora.GetComponent<UI2DSprite>().enabled	= true;
	}
	
	public void ocultarMenuAlimentos()
	{
		iTween.ValueTo(menuAlimentos, iTween.Hash("from", menuAlimentos.GetComponent<UIAnchor>().relativeOffset.y, "to",  2f, "time", 0.2f, 
		                                          "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBackDecoracion"));
	}
	
	/// <summary>
	/// The offset is read, its y replaced and written back, so x keeps its value.
	/// </summary>
	private void tweenOnUpdateCallBackDecoracion(float newValue)
	{
		Vector2 relativeOffset = menuAlimentos.GetComponent<UIAnchor>().relativeOffset;
		relativeOffset.y = newValue;
		menuAlimentos.GetComponent<UIAnchor>().relativeOffset = relativeOffset;
	}
}
