// Stand-in for NGUI (Tasharen): UIButton's enabled state and UIButtonMessage's message on a click.
using UnityEngine;

public class UIButton : UIWidgetContainer
{
	[SerializeField] bool mIsEnabled = true;

	/// <summary>The button's own state only; the collider is left alone.</summary>
	public virtual bool isEnabled
	{
		get { return mIsEnabled; }
		set { mIsEnabled = value; }
	}
}

/// <summary>On its trigger, sends functionName to target (its own object when none is set) with
/// this object as the argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject);
	}
}
