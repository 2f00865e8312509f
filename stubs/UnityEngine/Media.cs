// Stand-in for the Unity engine: art, sound, rendering and animation components as plain state (nothing is drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; } = 2;
		public virtual int height { get; protected set; } = 2;
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The format and mip-chain arguments are ignored, so only the size is kept; in Unity they
		/// set the pixel storage format and whether mipmaps are built.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (x + i < width && y + j < height) block[j * blockWidth + i] = m_pixels[(y + j) * width + x + i];
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }
		/// <summary>
		/// Does nothing here, while in Unity Apply uploads pixel changes made with SetPixels to the
		/// graphics card.
		/// </summary>
		public void Apply() { }
		public bool Resize(int w, int h) { width = w; height = h; m_pixels = new Color[Math.Max(0, w * h)]; return true; }
		// Reads the size of a PNG; other formats keep the texture as it is.
		internal bool LoadImage(byte[] data)
		{
			// Unlike Unity, which decodes PNG and JPG data into pixels and returns false on data
			// it can't read, this leaves every pixel blank after the resize.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P') return false;
			return Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; } = new Texture2D(2, 2);
		public Rect rect { get; private set; } = new Rect(0, 0, 2, 2);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" }; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Color color { get { return m_props.TryGetValue("_Color", out object c) ? (Color)c : Color.white; } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return m_props.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } set { m_props["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get; set; }
		Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { shader = source.shader; name = source.name; CopyPropertiesFromMaterial(source); }
		public void SetColor(string n, Color c) { m_props[n] = c; }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.m_props) m_props[p.Key] = p.Value; mainTextureOffset = m.mainTextureOffset; }
	}

	public class Renderer : Component
	{
		[NonSerialized] Material m_material;
		public Material sharedMaterial { get; set; }
		public Material material
		{
			get { if (m_material == null) sharedMaterial = m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); return m_material; }
			set { m_material = value; sharedMaterial = value; }
		}
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_points = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref m_points, count); }
		public void SetPositions(Vector3[] p) { m_points = (Vector3[])p.Clone(); }
	}
	public sealed class TrailRenderer : Renderer
	{
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		/// <summary>
		/// An empty body here; in Unity Clear removes every point the trail has laid down.
		/// </summary>
		public void Clear() { }
	}

	// An orthographic camera: the screen spans 2 * orthographicSize world units high, centred on the camera.
	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.LiveObjects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		public float orthographicSize { get; set; } = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = 2f * orthographicSize, w = h * aspect;
			return transform.position + transform.rotation * new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			float h = 2f * orthographicSize, w = h * aspect;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	// Keeps play state against the frame clock: a clip plays for its length unless it loops.
	public sealed class AudioSource : Behaviour
	{
		float m_startedAt = -1f, m_pausedAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying
		{
			get
			{
				if (m_startedAt < 0 || m_pausedAt >= 0 || clip == null) return false;
				if (loop || Time.unscaledTime - m_startedAt < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch))) return true;
				m_startedAt = -1f;
				return false;
			}
		}
		public void Play() { m_startedAt = Time.unscaledTime; m_pausedAt = -1f; }
		public void PlayDelayed(float delay) { m_startedAt = Time.unscaledTime + delay; m_pausedAt = -1f; }
		public void Stop() { m_startedAt = m_pausedAt = -1f; }
		public void Pause() { if (isPlaying) m_pausedAt = Time.unscaledTime - m_startedAt; }
		public void UnPause() { if (m_pausedAt >= 0) { m_startedAt = Time.unscaledTime - m_pausedAt; m_pausedAt = -1f; } }
	}

	public sealed class RuntimeAnimatorController : Object { }
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		/// <summary>
		/// The value is only stored; in Unity it also drives the controller's state transitions.
		/// </summary>
		public void SetBool(string n, bool v) { m_bools[n] = v; }
	}
}
