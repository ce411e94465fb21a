// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour, with coroutines and
// Invoke on the stand-in clock.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectValue;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool enabledCalled;
		[NonSerialized] internal bool started;
		[NonSerialized] internal int order;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue == null ? null : gameObjectValue.transformValue; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

		internal override string GetName() { return gameObjectValue == null ? objectName : gameObjectValue.name; }
		internal override void SetName(string value) { if (gameObjectValue != null) gameObjectValue.name = value; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		/// <summary>
		/// Only compares strings here, so a tag that is not defined just gives false; Unity logs an
		/// error for a tag missing from the tag manager.
		/// </summary>
		public bool CompareTag(string tag) { return gameObjectValue.tag == tag; }

		/// <summary>True while the component takes part in the frame: alive, enabled, on an active object.</summary>
		internal bool Live
		{
			get
			{
				if (destroyed || gameObjectValue == null || !gameObjectValue.activeInHierarchy) return false;
				Behaviour b = this as Behaviour;
				return b == null || b.enabledValue;
			}
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				Host.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result;
			bool withArg = value != null;
			if (!Messages.Call(this, methodName, value, withArg, false, out result))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine(result as IEnumerator);
		}

		public void StopCoroutine(Coroutine routine) { Host.StopCoroutine(routine); }

		public void StopAllCoroutines() { Host.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
