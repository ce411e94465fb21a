// Stand-in for the Unity engine's Application, Screen, Time, Input, PlayerPrefs (kept in a file of
// the data folder), SystemInfo and Debug, for an Android player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Spanish = 34 }

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Application
	{
		static string[] scenes;

		/// <summary>
		/// Always Android in this stub, whatever the machine; Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }

		/// <summary>The level loads at the end of the frame, as in Unity.</summary>
		public static void LoadLevel(int index) { Host.RequestLevel(index); }

		public static void LoadLevel(string name)
		{
			int index = Array.IndexOf(Scenes(), name);
			if (index < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the build settings."); return; }
			Host.RequestLevel(index);
		}

		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }

		/// <summary>Scene names by build index, from scenes.txt beside the build (one name a line).</summary>
		static string[] Scenes()
		{
			if (scenes == null)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "scenes.txt");
				scenes = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
			}
			return scenes;
		}

		internal static void Loaded(int level)
		{
			loadedLevel = level;
			loadedLevelName = level < Scenes().Length ? Scenes()[level] : "";
		}
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.DeltaTime; } }
		public static float time { get { return Host.Time; } }
		/// <summary>
		/// Reads the same clock as time in this stub; in Unity realtimeSinceStartup counts real
		/// seconds unaffected by timeScale, while time counts scaled game time.
		/// </summary>
		public static float realtimeSinceStartup { get { return Host.Time; } }
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;

		/// <summary>True in the frame that the host pressed the key (Host.KeysDown).</summary>
		public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Host.DeviceId; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Logs.Add(Convert.ToString(message)); }
		public static void LogWarning(object message) { Host.Logs.Add("Warning: " + message); }
		public static void LogError(object message) { Host.Logs.Add("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

		static string FilePath { get { return Path.Combine(Host.DataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			values = new Dictionary<string, JsonElement>();
			if (File.Exists(FilePath))
				values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
		}

		static void Set(string key, object value)
		{
			// Each Set rewrites the whole JSON file at once; Unity keeps the change in memory and
			// writes it on PlayerPrefs.Save or when the application quits.
			values[key] = JsonSerializer.SerializeToElement(value);
			Directory.CreateDirectory(Host.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		/// <summary>The stored value of that kind; a null key, like an unknown one, has none.</summary>
		static bool TryGet(string key, JsonValueKind kind, out JsonElement value)
		{
			value = default(JsonElement);
			return key != null && values.TryGetValue(key, out value) && value.ValueKind == kind;
		}

		public static bool HasKey(string key) { return key != null && values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Set(key, value); }

		public static int GetInt(string key)
		{
			JsonElement v;
			return TryGet(key, JsonValueKind.Number, out v) ? v.GetInt32() : 0;
		}

		public static void SetString(string key, string value) { Set(key, value); }

		public static string GetString(string key)
		{
			JsonElement v;
			return TryGet(key, JsonValueKind.String, out v) ? v.GetString() : "";
		}
	}

	public sealed class AudioListener : Behaviour
	{
		/// <summary>
		/// A plain field that changes no sound in this stub; in Unity setting it changes the master
		/// volume of all audio.
		/// </summary>
		public static float volume = 1f;
	}

	/// <summary>The device keyboard: the host types into the one that the game opened.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public static bool visible { get { return current != null && !current.done && !current.wasCanceled; } }
		public string text;
		public bool done;
		public bool wasCanceled;

		public static TouchScreenKeyboard Open(string text)
		{
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}
}
