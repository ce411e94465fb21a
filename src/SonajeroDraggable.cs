/*
 * A rattle tool. Touching a collider named colliderMano remembers the baby's animator two parents
 * above it. Releasing while still touching hands the rattle over by setting darSonajero and
 * playing the grab animation, but only if darSonajero is not already set.
 */
using UnityEngine;

public class SonajeroDraggable : MenuItemDraggable
{
	GameObject myGameObject;
	UI2DSprite myUI2DSprite;
	
	private bool isTouching;
	
	private Animator animatorBebe;
	
	#region Monobehaviour
	//Use this for initialization
	protected override void Start () {
		myGameObject = this.gameObject;
		myUI2DSprite = myGameObject.GetComponent<UI2DSprite>();
		base.Start ();
	}
	#endregion

	#region UIDragDropItem
	protected override void OnDragDropRelease ( GameObject surface )
	{
		if (isTouching)
		{
			if(!animatorBebe.GetBool("darSonajero"))
			{
				Debug.Log("OnCollisionEnter!!! ***********");
				
				myUI2DSprite.enabled = false;

				animatorBebe.SetBool("darSonajero",true);
				animatorBebe.Play("coge_sonajero");
			}
			
		}
		
		myUI2DSprite.enabled = true;
		
		base.OnDragDropRelease (surface);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.name == "colliderMano")
		{
			isTouching = true;
			
			Debug.Log("**** " + collision.collider.gameObject.transform.parent.parent.parent.gameObject.name);
			animatorBebe = null;
			animatorBebe = collision.collider.gameObject.transform.parent.parent.gameObject.GetComponent<Animator>();	
		}
		
	}
	
	void OnCollisionExit(Collision collision)
	{
		if (collision.collider != null && collision.collider.name == "colliderMano")
		{
			Debug.Log("OnCollisionExit!!!");
			
			// Leaving clears isTouching only when it is the same baby's hand that was last
			// touched, so exiting another hand keeps the current contact.
			if (collision.collider.gameObject.transform.parent.parent.gameObject.GetComponent<Animator>() == animatorBebe)
			{
				isTouching = false;	
			}
		}
		
	}

	#endregion
}
