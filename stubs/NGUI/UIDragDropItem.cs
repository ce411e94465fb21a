// Stand-in for NGUI (Tasharen): UIDragDropItem and UIDragDropRoot. The touch
// messages OnDragStart/OnDrag/OnDragEnd (delivered by UICamera.Notify) become
// OnDragDropStart/OnDragDropMove/OnDragDropRelease, which move and reparent the item.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	/// <summary>Drag a copy instead of the item itself. The copy (named "name(Clone)") gets the drag
	/// and is destroyed when it is released.</summary>
	public bool cloneOnDrag = false;

	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIButton mButton;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected UITable mTable;
	protected int mTouchID = int.MinValue;
	protected UIDragScrollView mDragScrollView;

	/// <summary>The copy that a cloneOnDrag item is dragging now.</summary>
	GameObject mClone;

	protected virtual void Start()
	{
		InitFields();
	}

	void InitFields()
	{
		mTrans = transform;
		mCollider = collider;
		mButton = GetComponent<UIButton>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue) return;
		// A drag that comes before the item's first frame: the fields Start sets are needed now.
		if (mTrans == null) InitFields();

		if (cloneOnDrag)
		{
			Transform parent = transform.parent;
			GameObject clone = NGUITools.AddChild(parent != null ? parent.gameObject : null, gameObject);
			Transform t = clone.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;

			// The clone takes over the touch: the drag messages for this item now go to it.
			mClone = clone;
			UICamera.currentTouch.dragged = clone;

			UIDragDropItem item = clone.GetComponent(GetType()) as UIDragDropItem;
			if (item == null) item = clone.GetComponent<UIDragDropItem>();
			if (item != null)
			{
				// Its Awake and OnEnable ran in Instantiate; its Start must run before the drag
				// begins (the engine runs it again before the clone's first Update).
				item.Start();
				if (item.mTrans == null) item.InitFields();
				item.OnDragDropStart();
			}
		}
		else OnDragDropStart();
	}

	/// <summary>True while this item's clone takes the drag messages.</summary>
	bool Forwarding()
	{
		return mClone != null && UICamera.currentTouch.dragged == mClone;
	}

	void OnDrag(Vector2 delta)
	{
		if (Forwarding())
		{
			UICamera.Notify(mClone, "OnDrag", delta);
			return;
		}
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		OnDragDropMove((Vector3)delta);
	}

	void OnDragEnd()
	{
		if (Forwarding())
		{
			GameObject clone = mClone;
			mClone = null;
			UICamera.Notify(clone, "OnDragEnd", null);
			return;
		}
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	/// <summary>The drag begins: the item leaves its grid or table for UIDragDropRoot.root (when
	/// there is one), and its button (or else its collider) is switched off until the release.</summary>
	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null) mDragScrollView.enabled = false;

		if (mButton != null) mButton.isEnabled = false;
		else if (mCollider != null) mCollider.enabled = false;

		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);

		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;

		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;

		TweenPosition tp = GetComponent<TweenPosition>();
		if (tp != null) tp.enabled = false;

		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) sp.enabled = false;

		NGUITools.MarkParentAsChanged(gameObject);
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}

	/// <summary>The item follows the touch: the delta is in the item's local units.</summary>
	protected virtual void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition = mTrans.localPosition + delta;
	}

	/// <summary>The drag ends over surface (may be null): the item goes back to the parent it had,
	/// with z 0. A cloneOnDrag copy is destroyed instead.</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (!cloneOnDrag)
		{
			mTouchID = int.MinValue;

			if (mButton != null) mButton.isEnabled = true;
			else if (mCollider != null) mCollider.enabled = true;

			mTrans.parent = mParent;

			Vector3 pos = mTrans.localPosition;
			pos.z = 0f;
			mTrans.localPosition = pos;

			if (mDragScrollView != null) mDragScrollView.enabled = true;

			NGUITools.MarkParentAsChanged(gameObject);
			if (mTable != null) mTable.repositionNow = true;
			if (mGrid != null) mGrid.repositionNow = true;
		}
		else Destroy(gameObject);
	}
}

/// <summary>The transform that dragged items are moved under while they are dragged.</summary>
public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;

	void OnEnable()
	{
		root = transform;
	}

	void OnDisable()
	{
		if (root == transform) root = null;
	}
}
