// Stand-in for the Unity engine's textures, sprites, cameras and renderers. Nothing is drawn:
// a texture keeps its size and RGBA pixels, which PNG/JPG files fill and are made from
// (StbImageSharp, StbImageWriteSharp); a camera renders nothing.
using System;
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum RenderTextureFormat { Default = 7 }

	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		internal byte[] rgba;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			// The format and mipmap arguments are ignored and every texture keeps four bytes a
			// pixel, unlike Unity, where an RGB24 texture has no alpha channel.
			w = width;
			h = height;
			rgba = new byte[width * height * 4];
		}

		public void Apply() { }

		public void Apply(bool updateMipmaps) { }

		public bool LoadImage(byte[] data)
		{
			try
			{
				StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				w = image.Width;
				h = image.Height;
				rgba = image.Data;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream stream = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(rgba, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		public byte[] EncodeToJPG()
		{
			MemoryStream stream = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WriteJpg(rgba, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
			return stream.ToArray();
		}

		/// <summary>Copies from the active render texture, which holds blank pixels: nothing is drawn.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height && y + destY < h; y++)
				for (int x = 0; x < (int)source.width && x + destX < w; x++)
					for (int i = 0; i < 4; i++)
					{
						int sx = (int)source.x + x, sy = (int)source.y + y;
						bool inside = from != null && sx < from.width && sy < from.height;
						rgba[((y + destY) * w + x + destX) * 4 + i] = inside ? from.rgba[(sy * from.width + sx) * 4 + i] : (byte)0;
					}
		}
	}

	public class RenderTexture : Texture
	{
		internal byte[] rgba;
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			w = width;
			h = height;
			rgba = new byte[width * height * 4];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot is ignored, unlike Unity, where the sprite keeps it.
			return new Sprite { texture = texture, rect = rect, objectName = texture.name };
		}
	}

	public class Material : Object
	{
		public int renderQueue = 3000;
	}

	public class Renderer : Component
	{
		Material materialValue;
		public Material material
		{
			get { return materialValue ?? (materialValue = new Material()); }
			set { materialValue = value; }
		}
	}

	public class ParticleSystemRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 1f;
		public bool orthographic = true;
		public RenderTexture targetTexture;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		float Aspect { get { return pixelRect.width / pixelRect.height; } }

		/// <summary>Orthographic projection about the camera's position.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// The camera's rotation and its orthographic flag are ignored, unlike Unity, which
			// projects through the camera's orientation and uses a perspective projection when
			// orthographic is false.
			Vector3 local = position - transform.position;
			Rect px = pixelRect;
			float x = px.x + (local.x / (orthographicSize * Aspect) + 1f) * 0.5f * px.width;
			float y = px.y + (local.y / orthographicSize + 1f) * 0.5f * px.height;
			return new Vector3(x, y, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect px = pixelRect;
			float x = ((position.x - px.x) / px.width * 2f - 1f) * orthographicSize * Aspect;
			float y = ((position.y - px.y) / px.height * 2f - 1f) * orthographicSize;
			return transform.position + new Vector3(x, y, position.z);
		}

		/// <summary>
		/// Does nothing, unlike Unity, which draws the scene into targetTexture or the screen.
		/// </summary>
		public void Render() { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
