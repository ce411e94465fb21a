// Stand-in for the Unity engine's WWW and Ping. A fetch completes at once: file:// URLs read the
// file; every http(s) URL is served from the remote-host setting (Host.RemoteRoot, from
// UNITY_REMOTE_ROOT): a folder, where the URL's host and path name a file under it, or a loopback
// address, asked for /host/path?query. Without the setting a fetch fails, as offline.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly byte[] bytes;
		public readonly string error;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			try { bytes = Fetch(new Uri(url), out error); }
			catch (Exception e) { error = e.Message; }
		}

		static byte[] Fetch(Uri uri, out string error)
		{
			error = null;
			if (uri.IsFile)
			{
				if (File.Exists(uri.LocalPath)) return File.ReadAllBytes(uri.LocalPath);
				error = "Couldn't open file " + uri.LocalPath;
				return null;
			}
			string root = Host.RemoteRoot;
			if (string.IsNullOrEmpty(root))
			{
				error = "Could not resolve host: " + uri.Host;
				return null;
			}
			if (root.StartsWith("http://") || root.StartsWith("https://"))
			{
				HttpResponseMessage response = client.GetAsync(root.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery).Result;
				if (response.IsSuccessStatusCode) return response.Content.ReadAsByteArrayAsync().Result;
				error = (int)response.StatusCode + " " + response.ReasonPhrase;
				return null;
			}
			string path = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			if (Directory.Exists(path)) path = Path.Combine(path, "index.html");
			if (File.Exists(path)) return File.ReadAllBytes(path);
			error = "404 Not Found";
			return null;
		}

		public bool isDone { get { return true; } }

		public string text
		{
			get { return bytes == null ? "" : new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes != null) tex.LoadImage(bytes);
		}

		public void Dispose() { }
	}

	/// <summary>Answers for this machine: reached when the remote-host setting serves the network.</summary>
	public sealed class Ping
	{
		public readonly int time;

		public Ping(string address) { time = string.IsNullOrEmpty(Host.RemoteRoot) ? -1 : 1; }

		public bool isDone { get { return true; } }
	}
}
