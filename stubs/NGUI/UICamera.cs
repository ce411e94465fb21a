// Stand-in for NGUI (Tasharen): UICamera's touch state; no raycasts. The host delivers touches with
// UICamera.Notify(target, message, argument) and sets hoveredObject and lastHit itself.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		/// <summary>The last drag delta (Notify sets it from an OnDrag argument).</summary>
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		/// <summary>The object that received OnPress(true).</summary>
		public GameObject pressed;
		/// <summary>The object that receives the drag: the one that got OnDragStart, or the clone a
		/// cloneOnDrag item made.</summary>
		public GameObject dragged;
	}

	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	/// <summary>The object whose drag messages now go to currentTouch.dragged (a cloneOnDrag item).</summary>
	static GameObject mDragSource;

	/// <summary>
	/// Delivers one touch message, as NGUI's event system does: SendMessage to every script on an
	/// active object. OnPress(true) starts a new touch and records currentTouch.pressed, OnDragStart currentTouch.dragged,
	/// OnDrag(Vector2) sets currentTouch.delta. Once a cloneOnDrag item has made its clone, OnDrag and
	/// OnDragEnd addressed to the item go to the clone, as they do in NGUI.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		bool dragMessage = funcName == "OnDrag" || funcName == "OnDragEnd";
		if (dragMessage && mDragSource != null && go == mDragSource && currentTouch.dragged != null) go = currentTouch.dragged;
		if (!go.activeInHierarchy) return;

		if (funcName == "OnPress" && obj is bool && (bool)obj)
		{
			mDragSource = null;
			currentTouch.dragged = null;
			currentTouch.pressed = go;
			currentTouch.totalDelta = Vector2.zero;
		}
		else if (funcName == "OnDragStart")
		{
			mDragSource = null;
			currentTouch.dragged = go;
		}
		else if (funcName == "OnDrag" && obj is Vector2)
		{
			Vector2 delta = (Vector2)obj;
			currentTouch.delta = delta;
			currentTouch.lastPos = currentTouch.pos;
			currentTouch.pos = currentTouch.pos + delta;
			currentTouch.totalDelta = currentTouch.totalDelta + delta;
		}
		currentTouch.current = go;

		if (obj != null) go.SendMessage(funcName, obj);
		else go.SendMessage(funcName);

		if (funcName == "OnDragEnd") EndRedirect(null);
	}

	/// <summary>From now on the drag messages for source go to target (UIDragDropItem's clone).</summary>
	internal static void Redirect(GameObject source, GameObject target)
	{
		mDragSource = source;
		currentTouch.dragged = target;
	}

	/// <summary>Ends the redirection (of any source when source is null).</summary>
	internal static void EndRedirect(GameObject source)
	{
		if (source != null && mDragSource != source) return;
		mDragSource = null;
		currentTouch.dragged = null;
	}
}
