// Stand-in for the Unity engine's message dispatch: a method found by name on a MonoBehaviour,
// private ones and those of base classes included, called with no argument or one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

		/// <summary>The most derived method of that name: [0] takes no argument, [1] takes one.</summary>
		static MethodInfo[] Lookup(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (cache.TryGetValue(key, out found)) return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n < 2 && found[n] == null) found[n] = m;
				}
			}
			cache[key] = found;
			return found;
		}

		/// <summary>Calls the method on one component; false when it has none that fits.</summary>
		public static bool Call(Component target, string name, object arg, bool withArg, bool catchErrors, out object result)
		{
			result = null;
			MethodInfo[] m = Lookup(target.GetType(), name);
			MethodInfo chosen = null;
			object[] args = null;
			if (withArg && m[1] != null && Fits(m[1].GetParameters()[0].ParameterType, arg))
			{
				chosen = m[1];
				args = new object[] { m[1].GetParameters()[0].ParameterType == typeof(float) ? Convert.ToSingle(arg) : arg };
			}
			else if (m[0] != null) chosen = m[0];
			if (chosen == null) return false;
			try
			{
				result = chosen.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				if (!catchErrors) throw e.InnerException;
				Host.Report(e.InnerException);
			}
			return true;
		}

		static bool Fits(Type type, object arg)
		{
			if (arg == null) return !type.IsValueType;
			if (type.IsInstanceOfType(arg)) return true;
			return type == typeof(float) && (arg is int || arg is double);
		}

		/// <summary>Unity's SendMessage: every MonoBehaviour on the object; an IEnumerator result
		/// runs as a coroutine.</summary>
		public static void Send(GameObject go, string name, object arg, bool withArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				object result;
				if (Call(mb, name, arg, withArg, true, out result))
				{
					received = true;
					IEnumerator routine = result as IEnumerator;
					if (routine != null) mb.StartCoroutine(routine);
				}
			}
			if (!received) Debug.LogWarning("SendMessage " + name + " has no receiver!");
		}

		/// <summary>An engine message (Awake, Update, OnCollisionEnter...): errors are reported and
		/// the frame goes on, as in Unity; an IEnumerator Start runs as a coroutine.</summary>
		public static void Engine(Component c, string name, object arg = null, bool withArg = false)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			MethodInfo[] m = Lookup(c.GetType(), name);
			if (m[0] == null && m[1] == null) return;
			object result;
			Call(mb, name, arg, withArg, true, out result);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
		}
	}
}
