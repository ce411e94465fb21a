/*
 * A napkin tool built on MenuItemDraggable. While it is dragged the roll animation plays, a loose
 * napkin child sprite is shown and the stain colliders under pantalla are enabled. Touching dirt
 * hides the dirt sprite, and touching a stain plays a sound and fades the stain by a quarter.
 */
using UnityEngine;

public class ServilletaDraggable : MenuItemDraggable {
	
	GameObject myGameObject;
	UI2DSprite servilletaSuelta;
	public GameObject pantalla;
    public Animation rollo;
	BoxCollider [] manchas;
	
	#region Monobehaviour
	//Use this for initialization
	protected override void Start () {
		//Servilleta
		myGameObject = this.gameObject;
		servilletaSuelta = myGameObject.transform.FindChild("child").GetComponent<UI2DSprite>();
		servilletaSuelta.enabled = false;
		// Collected once at start; collidersManchas toggles these same colliders on drag start and
		// release.
		manchas = pantalla.GetComponentsInChildren<BoxCollider>();

		base.Start ();
	}
	#endregion
	#region UIDragDropItem
	
	protected override void OnDragDropStart()
	{
        rollo.Play();
		Debug.Log ("***DRAG START");
		servilletaSuelta.enabled = true;
		collidersManchas(true);
		base.OnDragDropStart();
	}
	
	protected override void OnDragDropRelease(GameObject surface)
	{
        rollo.Stop();
		Debug.Log ("***DRAG STOP");
		servilletaSuelta.enabled = false;
		collidersManchas(false);
		base.OnDragDropRelease(surface);
	}

	#endregion

	private void collidersManchas(bool active)
	{
		foreach (BoxCollider bc in manchas) {
			bc.enabled = active;
		}
	}
	private void OnCollisionEnter(Collision collision)
	{
		string nameCollishion = collision.gameObject.name;
		Debug.Log("****OnCollisionEnter**** " + nameCollishion);
		if (nameCollishion == "suciedad")
		{
			collision.gameObject.GetComponent<UI2DSprite>().enabled=false;
		}
		else if (nameCollishion.Contains("mancha")){

			AnimatedAlpha aa =collision.gameObject.GetComponent<AnimatedAlpha>();
			float alpha = aa.alpha;
			Debug.Log("**A " + alpha);

			gameObject.GetComponent<ManagerSound>().playSoundByCode();

			// A stain fades only while the result stays non-negative. For example, 0.5 goes to
			// 0.25 and then 0, and a further wipe leaves it at 0.
			alpha -= 0.25f;
			if (alpha >= 0)
			{
				aa.alpha = alpha;
			}
		}
	}
	
}
