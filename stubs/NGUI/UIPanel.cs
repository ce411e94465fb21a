// Stand-in for NGUI (Tasharen): UIPanel, UIRoot and UIAnchor keep their settings; nothing is laid out or drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	/// <summary>Clip centre (x, y) and size (z, w).</summary>
	public Vector4 baseClipRegion;

	/// <summary>No draw calls here: nothing to rebuild.</summary>
	public void RebuildAllDrawCalls() { }

	public void Refresh() { }

	/// <summary>No bounds are kept, so the target never needs moving.</summary>
	public bool ConstrainTargetToBounds(Transform target, bool immediate) { return false; }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
	public GameObject container;
	public Vector2 relativeOffset;
}
