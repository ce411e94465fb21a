// Stand-in for NGUI (Tasharen): the NGUITools helpers that the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A new empty object under parent, at its origin with scale one.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		return Place(new GameObject(), parent);
	}

	/// <summary>A copy of prefab (named as Instantiate names it) under parent, at its origin with
	/// scale one.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Place(Object.Instantiate(prefab) as GameObject, parent);
	}

	static GameObject Place(GameObject go, GameObject parent)
	{
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>The first T on the object or the nearest of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>No widgets are drawn here, so there is nothing to tell.</summary>
	public static void MarkParentAsChanged(GameObject go) { }
}
