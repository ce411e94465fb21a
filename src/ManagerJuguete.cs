/*
 * A draggable NGUI item that shows one toy sprite at a time and stays inside a fixed
 * local-position rectangle. changeJuguete swaps the sprite and the sound by the clicked object's
 * name, loading both from Resources, and borrarJuguete clears the sprite. Starting and ending a
 * drag set the bebeSonrie flag on the Animator of the object tagged nino_negro, and a press plays
 * the touch animations and the current clip. Update clamps the position every frame, so a drag
 * past the limits snaps back.
 */
using UnityEngine;

public class ManagerJuguete : UIDragDropItem
{
	public Transform pupilas;
	
	private Transform myTransform;
	
	/// <summary>
	/// Name of the toy now shown. changeJuguete compares against it, so picking the same toy again
	/// loads and plays nothing.
	/// </summary>
	private string jugueteSelected;
	private Animation animatorJuguete;

	private Animator animatorBebe;
	private AudioSource AS;
	
	public float xLeftLimit = -655f;
	public float xRightLimit =  23f;
	public float yUpperLimit =  935f;
	public float yBottomLimit = -51f;
	

	
	void Awake()
	{
		myTransform = transform;
		animatorJuguete = gameObject.GetComponent<Animation>();
		
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		AS = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkDragLimit();
	}
	
	public void changeJuguete(GameObject go)
	{
		myTransform = transform;
		animatorJuguete = gameObject.GetComponent<Animation>();
		Debug.Log("Cambio el juguete a " + go.name);
		
		if (jugueteSelected != go.name)
		{
			jugueteSelected = go.name;
			UI2DSprite sprite = gameObject.GetComponent<UI2DSprite>();
			// The new sprite is loaded first, then the old sprite and texture are unloaded, and
			// the new one is assigned and resized to its native pixel size.
			Sprite newSprite = Resources.Load<Sprite>("Sprites/juguetes/" + jugueteSelected);
			Resources.UnloadAsset(sprite.sprite2D);
			Resources.UnloadAsset(sprite.mainTexture);
			sprite.sprite2D = newSprite;
			sprite.MakePixelPerfect();
			animatorJuguete.Play("muneco_touch");
			
			// The sound is optional: with no clip at Sounds/fx_otros/fx_<name>, AS keeps its
			// previous clip and nothing plays.
			AudioClip audioMuneco = Resources.Load("Sounds/fx_otros/fx_" + jugueteSelected) as AudioClip;
			if (audioMuneco != null)
			{
				AS.clip = audioMuneco;
				AS.Play();
			}
		}

	}

	public void borrarJuguete()
	{
		// myTransform is set in Awake or changeJuguete, and until then the call does nothing.
		if (myTransform != null)
		{
			myTransform.GetComponent<UI2DSprite>().sprite2D = null;
			jugueteSelected = string.Empty;
		}
	}
	
	/// <summary>
	/// Does not call the base start. It sets the baby smiling, then does the drag setup itself: it
	/// disables the scroll view and collider, records the touch ID and original parent, and asks
	/// any parent grid or table to reposition.
	/// </summary>
	protected override void OnDragDropStart ()
	{
		animatorBebe.SetBool("bebeSonrie",true);
		
		if (mDragScrollView != null)
			mDragScrollView.enabled = false;

		if (mCollider != null)
			mCollider.enabled = false;

		// Save the touch ID
		mTouchID = UICamera.currentTouchID;

		// Save the original values
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);

		if (UIDragDropRoot.root != null)
			NGUITools.MarkParentAsChanged(gameObject);

		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
	
	protected override void OnDragDropMove(Vector3 delta)
	{
		base.OnDragDropMove(delta);
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		animatorBebe.SetBool("bebeSonrie",false);
		base.OnDragDropRelease(surface);
	}
	
	/// <summary>
	/// Each axis is clamped on its own. For example, with the defaults a local position of (100,
	/// -80) becomes (23, -51).
	/// </summary>
	private void checkDragLimit()
	{
		Vector3 myLocalPosition = myTransform.localPosition;
		
		if (myLocalPosition.x > xRightLimit)
			myLocalPosition.x = xRightLimit;
		else if (myLocalPosition.x < xLeftLimit)
			myLocalPosition.x = xLeftLimit;
	
		if (myLocalPosition.y > yUpperLimit)
			myLocalPosition.y = yUpperLimit;
		else if (myLocalPosition.y < yBottomLimit)
			myLocalPosition.y = yBottomLimit;
		
		myTransform.localPosition = myLocalPosition;
	}

	void OnPress (bool press)
	{
		// Only the press-down edge reacts. The clip played is whatever changeJuguete last set.
		if (press)
		{
			animatorBebe.Play("bebe_sonrie");
			animatorJuguete.Play("muneco_touch");
			AS.Play();
		}
	}
}
