// Stand-in for the Unity engine's script attributes. RequireComponent is honoured by AddComponent;
// SerializeField marks a private field that Instantiate copies; the others only mark the code.
using System;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute { }

	public sealed class SerializeField : Attribute { }

	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
