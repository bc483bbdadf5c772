// Stand-in for the rest of the Unity engine that the scripts touch (UnityEngine, UnityEngine.UI,
// UnityEngine.Events, UnityEngine.SocialPlatforms): each part keeps its values and does no more;
// nothing renders or sounds.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		internal IEnumerable<KeyValuePair<string, bool>> Bools { get { return bools; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public int priority = 128;
		public bool isPlaying;
		/// <summary>The clip last started, so a run can be checked for its sounds.</summary>
		public AudioClip lastPlayed;
		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false once the
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { lastAtPoint = c; }
		public static AudioClip lastAtPoint;
	}

	public static class AudioListener { public static float volume = 1f; }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, unlike Unity, which returns null when no shader has that
		/// name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Material() { }
		/// <summary>
		/// The shader argument is ignored, unlike Unity, whose material is built on it.
		/// </summary>
		public Material(Shader shader) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>
		/// Centred on the transform with the world scale as its size, unlike Unity, which takes the
		/// bounds from the rendered geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public bool useWorldSpace = true;
		public void SetVertexCount(int n) { Array.Resize(ref positions, n); }
		public void SetPosition(int i, Vector3 p) { positions[i] = p; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component { public float alpha = 1f; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public static Camera main
		{
			get
			{
				// Only root objects are searched and the camera's enabled flag is not checked,
				// unlike Unity, which finds an enabled camera tagged MainCamera anywhere in the
				// scene.
				foreach (GameObject go in Engine.roots) {
					Camera c = go.activeInHierarchy && go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
					if (c != null) { return c; }
				}
				return null;
			}
		}
		/// <summary>Plain orthographic mapping from pixels to world units around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Object
	{
		public int width, height;
		byte[] rgb;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// The format and mipmap arguments are ignored and pixels are always stored as three
			// bytes each, unlike Unity, which stores them in the given format.
			rgb = new byte[width * height * 3];
		}
		/// <summary>There is no rendered screen, so the pixels stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		/// <summary>A real PNG (8-bit RGB) of the pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				for (int y = 0; y < height; y++) {
					z.WriteByte(0);
					z.Write(rgb, y * width * 3, width * 3);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, width);
			BigEndian(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) { head[4 + i] = (byte)type[i]; }
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) { crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			}
			byte[] c = new byte[4];
			BigEndian(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Named by a using only; never used here.</summary>
	public class GameCenterPlatform { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) { listeners.Add(a); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) { a(); } }
	}
}

namespace UnityEngine.UI
{
	public struct UIVertex { public Vector3 position; public Color color; }

	public class Graphic : MonoBehaviour
	{
		/// <summary>Nothing draws here, so this is never called.</summary>
		protected virtual void OnFillVBO(List<UIVertex> vbo) { }
	}

	public class Text : Graphic { public string text = ""; }

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
