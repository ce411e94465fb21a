// Stand-in for NGUI (Tasharen): AnimatedAlpha, SpringPosition and TweenPosition.
using System;
using UnityEngine;

/// <summary>An animated alpha value, copied to the widget on the same object after each frame.</summary>
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void LateUpdate()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = alpha;
	}
}

/// <summary>Pulls the object's position towards a target, a fraction 1 - e^(-strength * dt) of the way
/// each frame, and stops (exactly on the target) once within 0.001.</summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 current = worldSpace ? t.position : t.localPosition;
		float f = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		if (f > 1f) f = 1f;
		if (f < 0f) f = 0f;
		Vector3 next = current + (target - current) * f;
		if ((target - next).magnitude <= 0.001f)
		{
			next = target;
			enabled = false;
		}
		if (worldSpace) t.position = next;
		else t.localPosition = next;
	}
}

/// <summary>Settings only: the game just switches it off while an item is dragged.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
}
