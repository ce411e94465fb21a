// Stand-in for NGUI (Tasharen): UIWidgetContainer, UIGrid, UITable, UIScrollView and UIDragScrollView.
// Grids and tables keep their settings only (no layout); a scroll view moves its transform by the
// drags that its UIDragScrollViews receive.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	/// <summary>Set by the drag-drop code when a child leaves or comes back; no layout runs here.</summary>
	public bool repositionNow;
}

public class UITable : UIWidgetContainer
{
	/// <summary>Set by the drag-drop code when a child leaves or comes back; no layout runs here.</summary>
	public bool repositionNow;
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public Movement movement = Movement.Horizontal;
	/// <summary>This project's: how many pages the shelf has (read by UIScrollDragPageable).</summary>
	public int pages = 1;
	/// <summary>This project's: set by the game when the tutorial is dismissed.</summary>
	public bool cancelTutorial;

	Vector3 mStartPosition;
	bool mStartKnown;

	void Start()
	{
		if (!mStartKnown)
		{
			mStartPosition = transform.localPosition;
			mStartKnown = true;
		}
	}

	/// <summary>Back to where the content was when the scroll view started.</summary>
	public void ResetPosition()
	{
		if (!mStartKnown) Start();
		transform.localPosition = mStartPosition;
	}

	/// <summary>Moves the content by a drag delta (local units), along the allowed axes only. A
	/// disabled scroll view does not move.</summary>
	public void Drag(Vector2 delta)
	{
		if (!NGUITools.GetActive(this)) return;
		if (!mStartKnown) Start();
		Vector3 d = new Vector3(delta.x, delta.y, 0f);
		if (movement == Movement.Horizontal) d.y = 0f;
		else if (movement == Movement.Vertical) d.x = 0f;
		transform.localPosition = transform.localPosition + d;
	}
}

/// <summary>Passes the drags that reach its object on to the scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	void OnDrag(Vector2 delta)
	{
		if (!NGUITools.GetActive(this)) return;
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (scrollView != null) scrollView.Drag(delta);
	}
}
