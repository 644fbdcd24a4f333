// Stand-in for Unity's rendering (UnityEngine): renderers, materials, lights, cameras, textures with real pixels and PNG through BigGustave; no 3D renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { color = Color.white; }
		public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); mainTexture = source.mainTexture; }

		public Color color { get { return colors["_Color"]; } set { colors["_Color"] = value; } }
		public Texture mainTexture { get; set; }
		public void SetColor(string name, Color value) { colors[name] = value; }
	}

	public class Renderer : Component
	{
		internal Material instance;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (instance == null) sharedMaterial = instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				return instance;
			}
			set { sharedMaterial = instance = value; }
		}

		/// <summary>
		/// Each renderer has one material here, unlike Unity, which returns one for each material
		/// slot.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public float GetBlendShapeWeight(int index) { return weights.TryGetValue(index, out float w) ? w : 0; }
		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
		public Material material { get; set; } = new Material();
	}

	public class TextAsset : Object { }

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		internal Color[] pixels = new Color[0];
		internal int w, h;
		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
		internal virtual Color[] Pixels() { return pixels; }

		internal void Fill(int x0, int y0, int fillWidth, int fillHeight, Color c)
		{
			int left = Math.Max(0, x0), count = Math.Min(w, x0 + fillWidth) - left;
			for (int y = Math.Max(0, y0); y < Math.Min(h, y0 + fillHeight) && count > 0; y++)
				Array.Fill(pixels, c, y * w + left, count);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { w = width; h = height; pixels = new Color[w * h]; }
	}

	/// <summary>Pixels in rows, row 0 at the bottom; an RGB24 texture has no alpha and reads back opaque.</summary>
	public class Texture2D : Texture
	{
		readonly bool opaque;

		public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[w * h]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { opaque = format == TextureFormat.RGB24; }

		public Color[] GetPixels() { return opaque ? Array.ConvertAll(pixels, c => new Color(c.r, c.g, c.b)) : (Color[])pixels.Clone(); }
		internal override Color[] Pixels() { return opaque ? GetPixels() : pixels; }

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length)
				throw new ArgumentException("SetPixels: " + colors.Length + " colours for " + pixels.Length + " pixels");
			pixels = (Color[])colors.Clone();
		}

		public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[w * h]; return true; }
		/// <summary>
		/// Does nothing: pixels are kept only in memory, so a change is seen at once, unlike Unity,
		/// where the GPU copy stays stale until Apply.
		/// </summary>
		public void Apply() { }

		/// <summary>Copies a rectangle of the active render texture, or of the screen when none is active.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Texture from = RenderTexture.active != null ? RenderTexture.active : Screen.texture;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx >= 0 && sy >= 0 && sx < from.w && sy < from.h && dx < w && dy < h)
						pixels[dy * w + dx] = from.pixels[sy * from.w + sx];
				}
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(w, h, !opaque);
			Color[] colors = Pixels();
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Color c = colors[y * w + x];
					png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, h - 1 - y);
				}
			return png.Save();
		}

		public bool LoadImage(byte[] data)
		{
			Png png = Png.Open(data);
			Resize(png.Width, png.Height);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Pixel p = png.GetPixel(x, h - 1 - y);
					pixels[y * w + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}

		static byte Byte(float f) { return (byte)Math.Round(Math.Max(0, Math.Min(1, f)) * 255); }
	}

	public class Camera : Behaviour
	{
		Matrix4x4? customProjection;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;
		public RenderTexture targetTexture { get; set; }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		/// <summary>The camera's part of its target texture, or of the screen.</summary>
		public Rect pixelRect
		{
			get
			{
				float tw = targetTexture != null ? targetTexture.width : Screen.width, th = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * tw, rect.y * th, rect.width * tw, rect.height * th);
			}
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { return pixelRect.width / pixelRect.height; } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (customProjection.HasValue) return customProjection.Value;
				return orthographic
					? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
					: Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set { customProjection = value; }
		}

		public void ResetProjectionMatrix() { customProjection = null; }

		/// <summary>Half the view's height at depth z.</summary>
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360); }

		/// <summary>
		/// Works from fieldOfView or orthographicSize directly, so a projectionMatrix set by hand
		/// changes neither this nor ScreenToWorldPoint, unlike Unity.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = HalfHeight(c.z);
			return ViewportToScreenPoint(new Vector3(0.5f + c.x / (2 * half * aspect), 0.5f + c.y / (2 * half), c.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float half = HalfHeight(position.z);
			Vector3 c = new Vector3(((position.x - r.x) / r.width - 0.5f) * 2 * half * aspect, ((position.y - r.y) / r.height - 0.5f) * 2 * half, position.z);
			return transform.position + transform.rotation * c;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		/// <summary>A ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}

		/// <summary>Clears the target texture, or the camera's part of the screen, to the background colour.</summary>
		public void Render()
		{
			Texture target = targetTexture != null ? targetTexture : Screen.texture;
			Rect r = pixelRect;
			target.Fill((int)r.x, (int)r.y, (int)r.width, (int)r.height, backgroundColor);
		}
	}
}
