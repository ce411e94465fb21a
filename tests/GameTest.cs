using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh world on the engine stand-in, its own data folder (UNITY_DATA_PATH), no
/// network, a store that refuses, and the game's static fields as they were at the first start.
/// </summary>
public abstract class GameTest : IDisposable
{
	static List<KeyValuePair<FieldInfo, object>> statics;

	protected readonly string Folder;
	protected readonly string RemoteRoot;

	protected GameTest()
	{
		Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		RemoteRoot = Path.Combine(Folder, "remote");
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Folder, "data"));
		Environment.SetEnvironmentVariable("UNITY_REMOTE_ROOT", null);
		Host.Reset();
		RestoreStatics();
		IAP.Reset();
		GA_Wrapper.Events.Clear();
	}

	public void Dispose()
	{
		Host.Reset();
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}

	/// <summary>Every writable static field of the game and of the outside stand-ins (the engine's
	/// own are reset by Host.Reset) goes back to its value at the first test.</summary>
	static void RestoreStatics()
	{
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly a in new[] { typeof(UIManager).Assembly, typeof(UIWidget).Assembly })
				foreach (Type t in a.GetTypes())
				{
					if (t.ContainsGenericParameters || t.Namespace == "UnityEngine") continue;
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsLiteral) statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
				}
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Copy(s.Value));
	}

	static object Copy(object value)
	{
		if (value is ICloneable && !(value is string)) return ((ICloneable)value).Clone();
		IList list = value as IList;
		if (list != null && value.GetType().IsGenericType)
		{
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(item);
			return copy;
		}
		return value;
	}

	/// <summary>Serves content at an http URL through the remote-host setting (a local folder).</summary>
	protected void Serve(string url, string content)
	{
		Uri uri = new Uri(url);
		string path = Path.Combine(RemoteRoot, uri.Host, uri.AbsolutePath.TrimStart('/'));
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, content);
		Host.RemoteRoot = RemoteRoot;
	}

	/// <summary>A scene object, with its components, under a parent.</summary>
	protected static GameObject Make(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static object Get(object target, string field)
	{
		return Field(target.GetType(), field).GetValue(target);
	}

	protected static void Set(object target, string field, object value)
	{
		Field(target.GetType(), field).SetValue(target, value);
	}

	protected static void SetStatic(Type type, string field, object value)
	{
		Field(type, field).SetValue(null, value);
	}

	static FieldInfo Field(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new MissingFieldException(type.Name, name);
	}

	/// <summary>A drag as NGUI delivers it: press, drag start, moves, release over a surface.</summary>
	protected static void Drag(GameObject item, GameObject surface, params Vector2[] moves)
	{
		UICamera.Notify(item, "OnPress", true);
		UICamera.Notify(item, "OnDragStart", null);
		foreach (Vector2 move in moves) UICamera.Notify(item, "OnDrag", move);
		UICamera.hoveredObject = surface;
		UICamera.Notify(item, "OnDragEnd", null);
		UICamera.Notify(item, "OnPress", false);
	}

	/// <summary>Loads a level whose scene holds only a bare UI Root, and starts it as its root does.</summary>
	protected static void StartScene(int level)
	{
		Host.SceneBuilder = _ => Make("UI Root", null, typeof(UIRoot), typeof(UIManager));
		Application.LoadLevel(level);
		Host.Step();
		GameObject.Find("UI Root").GetComponent<UIManager>().startedScene();
	}

	protected static string[] Events()
	{
		return GA_Wrapper.Events.Select(e => e.eventID).ToArray();
	}
}
