// Stand-in for the Android device behind Unity's AndroidJavaClass/AndroidJavaObject: the current
// activity and its package manager (no app is installed unless the host says so), startActivity,
// android.view.Gravity, the device time zone (this machine's), and the native ads library
// (com.gi.adslibrary.AdsLibBinding), whose static calls are recorded and answer nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Device
	{
		/// <summary>Package names that the package manager knows as installed.</summary>
		public static readonly HashSet<string> InstalledPackages = new HashSet<string>();
		/// <summary>Packages whose launch intent was started.</summary>
		public static readonly List<string> StartedActivities = new List<string>();
		/// <summary>The ads library's calls: the method name, then its arguments other than the context.</summary>
		public static readonly List<string> AdsCalls = new List<string>();
		static bool interstitialCached;

		internal static void Reset()
		{
			InstalledPackages.Clear();
			StartedActivities.Clear();
			AdsCalls.Clear();
			interstitialCached = false;
		}

		static readonly Dictionary<string, int> Gravity = new Dictionary<string, int>
		{
			{ "TOP", 48 }, { "BOTTOM", 80 }, { "LEFT", 3 }, { "RIGHT", 5 }, { "CENTER", 17 },
			{ "CENTER_HORIZONTAL", 1 }, { "CENTER_VERTICAL", 16 }
		};

		internal static object GetStatic(string className, string field)
		{
			if (className == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return new AndroidJavaObject("android.app.Activity");
			if (className == "android.view.Gravity" && Gravity.ContainsKey(field)) return Gravity[field];
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + field);
		}

		internal static object Call(AndroidJavaObject target, string method, object[] args)
		{
			string key = target.className + "." + method;
			if (target.className == "com.gi.adslibrary.AdsLibBinding")
			{
				List<string> shown = new List<string> { method };
				foreach (object a in args) if (!(a is AndroidJavaObject)) shown.Add(Convert.ToString(a));
				AdsCalls.Add(string.Join(" ", shown));
				if (method == "cacheInterstitial") interstitialCached = true;
				if (method.StartsWith("show")) interstitialCached = false;
				return method == "isInterstitialCached" ? (object)interstitialCached : null;
			}
			switch (key)
			{
				case "com.ralrotro.devicetimezone.DeviceTimeZone.getDeviceTimeZone":
					return TimeZoneInfo.Local.Id;
				case "android.app.Activity.getPackageManager":
					return new AndroidJavaObject("android.content.pm.PackageManager");
				case "android.content.pm.PackageManager.getLaunchIntentForPackage":
					string package = (string)args[0];
					return InstalledPackages.Contains(package) ? new AndroidJavaObject("android.content.Intent") { package = package } : null;
				case "android.app.Activity.startActivity":
					AndroidJavaObject intent = args.Length > 0 ? args[0] as AndroidJavaObject : null;
					if (intent == null) throw new Exception("java.lang.NullPointerException: startActivity with no intent");
					StartedActivities.Add(intent.package);
					return null;
			}
			// An unknown class and method throws a plain Exception here, unlike Unity, which
			// throws an AndroidJavaException.
			throw new Exception("java.lang.NoSuchMethodError: " + key);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		internal string package;

		/// <summary>
		/// The constructor arguments are ignored in this stub and no Java object is created, unlike
		/// Unity, which calls the matching Java constructor with them.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Device.Call(this, methodName, args); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Device.Call(this, methodName, args);
		}

		public void CallStatic(string methodName, params object[] args) { Device.Call(this, methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Device.Call(this, methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)Device.GetStatic(className, fieldName); }

		/// <summary>
		/// Dispose does nothing here, unlike Unity, which releases the reference to the Java
		/// object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
