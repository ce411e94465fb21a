/*
 * On touch, disables the collider, stops the animation, swaps the sprite for its "_explotado"
 * variant and plays the sound. After 0.1 seconds iniciar restores the start position, the original
 * sprite and the collider, then plays the clip named after the GameObject.
 */
using UnityEngine;

public class TouchGlobo : MonoBehaviour
{
	
	private Vector3 positionInitial;
	private string nameInitial;
	private AudioSource audioSource;
	
	void Start ()
	{
		positionInitial = this.transform.localPosition;
		// Captured at Start so iniciar can reload the sprite after touch has replaced it.
		nameInitial = this.gameObject.GetComponent<UI2DSprite> ().sprite2D.name;
		audioSource = GetComponent<AudioSource> ();
	}
	
	void Update ()
	{
	}

	private void touch ()
	{
		this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		this.gameObject.animation.Stop ();
		Sprite newSprite = Resources.Load<Sprite> ("Sprites/" + this.gameObject.GetComponent<UI2DSprite> ().sprite2D.name + "_explotado");
		this.gameObject.GetComponent<UI2DSprite>().sprite2D = newSprite;
		Invoke("iniciar", .1f);
		audioSource.Play ();
	}

	void iniciar()
	{
		this.gameObject.transform.localPosition = positionInitial;
		Sprite newSprite = Resources.Load<Sprite> ("Sprites/" + nameInitial);
		this.gameObject.GetComponent<UI2DSprite>().sprite2D = newSprite;
		this.gameObject.GetComponent<BoxCollider> ().enabled = true;
		this.gameObject.animation.Play (this.gameObject.name);
		
	}

}
