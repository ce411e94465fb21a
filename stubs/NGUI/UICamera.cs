// Stand-in for NGUI (Tasharen): UICamera's touch state; no raycasts. The host delivers touches with
// UICamera.Notify(target, message, argument) and sets hoveredObject and lastHit itself.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		/// <summary>The last drag delta (Notify sets it from an OnDrag argument).</summary>
		public Vector2 delta;
		/// <summary>The object that receives the drag: the one that got OnDragStart, or the clone a
		/// cloneOnDrag item made.</summary>
		public GameObject dragged;
	}

	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	/// <summary>
	/// Delivers one touch message, as NGUI's event system does: SendMessage to every script on an
	/// active object. OnDragStart sets currentTouch.dragged, OnDrag(Vector2) currentTouch.delta.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (funcName == "OnDragStart") currentTouch.dragged = go;
		else if (funcName == "OnDrag" && obj is Vector2) currentTouch.delta = (Vector2)obj;

		if (obj != null) go.SendMessage(funcName, obj);
		else go.SendMessage(funcName);

		if (funcName == "OnDragEnd") currentTouch.dragged = null;
	}
}
