/*
 * A bath-toy variant of a draggable NGUI item that clamps its local position every frame and
 * animates every baby tagged nino_negro, not just one. Drags toggle bebeSonrie on all of them. A
 * press plays their bebe_sonrie state and a touch state on this object's own Animator named after
 * the object.
 */
using UnityEngine;

public class ManagerJugueteBano : UIDragDropItem
{
	private Transform myTransform;
	
	private string jugueteSelected;

	private Animator animatorJuguete;
	private GameObject[] bebes;
	private AudioSource AS;
	
	public float xLeftLimit = -655f;
	public float xRightLimit =  23f;
	public float yUpperLimit =  935f;
	public float yBottomLimit = -51f;
	
	void Awake()
	{
		myTransform = transform;
		animatorJuguete = gameObject.GetComponent<Animator>();
		
		// The list is taken once, so babies created later are not affected. If it is empty, the
		// loops below do nothing.
		bebes = GameObject.FindGameObjectsWithTag("nino_negro");
		AS = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkDragLimit();
	}
	
	/// <summary>
	/// Sets every baby smiling, then does its own drag setup without calling the base start.
	/// </summary>
	protected override void OnDragDropStart ()
	{
		foreach (GameObject go in bebes)
			go.GetComponent<Animator>().SetBool("bebeSonrie",true);
		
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
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		foreach (GameObject go in bebes)
			go.GetComponent<Animator>().SetBool("bebeSonrie",false);

		base.OnDragDropRelease(surface);
	}
	
	/// <summary>
	/// Clamps x and y independently to the public limits. For example, a y of 1000 becomes 935 with
	/// the defaults.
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
		if (press)
		{
			foreach (GameObject go in bebes)
				go.GetComponent<Animator>().Play("bebe_sonrie");

			// The state name comes from the object's name, so an object named X plays X_touch, and
			// renaming it needs a matching Animator state.
			animatorJuguete.Play(gameObject.name + "_touch");
			AS.Play();
		}
	}
}
