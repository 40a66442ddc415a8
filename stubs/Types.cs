// Stand-in for the Unity engine's value types and services: maths, time, input, physics,
// application, preferences, audio, textures and WWW. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		public static int Range(int min, int max) { return s_Random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		internal static double time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static (Vector3 mouse, bool down, Touch[] touches) next = (Vector3.zero, false, new Touch[0]);
		static (Vector3 mouse, bool down, Touch[] touches) s_Frame = next;

		internal static void BeginFrame()
		{
			s_Frame = next;
			next = (s_Frame.mouse, false, new Touch[0]);
		}

		public static Vector3 mousePosition { get { return s_Frame.mouse; } }
		/// <summary>
		/// Only button 0 can read as pressed here, where Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Frame.down; }
		public static int touchCount { get { return s_Frame.touches.Length; } }
		public static Touch GetTouch(int index) { return s_Frame.touches[index]; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	/// <summary>An orthographic camera: orthographicSize world units from the centre to the top.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 100f;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The velocity changes at once, where Unity applies added forces in its next physics
			// step.
			velocity = velocity + force * (mode == ForceMode.Impulse ? 1f / mass : Time.deltaTime / mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(BoxCollider, BoxCollider)> s_Touching = new HashSet<(BoxCollider, BoxCollider)>();

		/// <summary>Moves the bodies and sends the enter messages of boxes that start to overlap.</summary>
		internal static void Step()
		{
			var live = GameObject.all.Where(g => g.activeInHierarchy).ToList();
			foreach (var body in live.SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.isKinematic))
			{
				body.velocity = body.velocity + gravity * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			var boxes = live.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			var touching = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Overlap(a, b))
						continue;
					touching.Add((a, b));
					if (s_Touching.Contains((a, b)))
						continue;
					// Only enter messages are sent; Unity also sends the Stay and Exit messages,
					// which nothing here raises.
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Send(a.gameObject, "OnTriggerEnter", b);
						Engine.Send(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			s_Touching = touching;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position + a.center - (b.transform.position + b.center);
			// Boxes are compared axis-aligned with unscaled sizes, where Unity's box colliders
			// follow the transform's rotation and scale.
			return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
		}
	}

	public enum SystemLanguage { English, Japanese, Turkish }

	public static class Application
	{
		public static bool isEditor = true;

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only three languages are told apart here; any other culture reads as English,
				// where Unity reports the system's actual language.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ja": return SystemLanguage.Japanese;
					case "tr": return SystemLanguage.Turkish;
					default: return SystemLanguage.English;
				}
			}
		}

		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void LoadLevel(string name) { Player.pendingScene = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Player.pendingScene = name;
			return Player.pendingOperation = new AsyncOperation();
		}
	}

	/// <summary>Preferences kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> s_Ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return s_Ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { s_Ints[key] = value; }
		public static bool HasKey(string key) { return s_Ints.ContainsKey(key); }
		public static void DeleteAll() { s_Ints.Clear(); }
		public static void Save() { }
	}

	/// <summary>The sound files are not in the sources: every path loads a blank clip of that name.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, where Unity clears it once a non-looping clip ends;
		/// PlayOneShot plays nothing.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum TextAnchor { LowerCenter }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Reads no pixels and Apply uploads nothing, unlike Unity, so the texture keeps only its
		/// size.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture }; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	/// <summary>A real HTTP GET, done at once, through the http_proxy of the moment if one is set.</summary>
	public class WWW
	{
		byte[] m_Bytes = new byte[0];

		public WWW(string url)
		{
			var proxy = Environment.GetEnvironmentVariable("http_proxy");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
			try
			{
				using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
				var response = client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode)
					m_Bytes = response.Content.ReadAsByteArrayAsync().Result;
				else
					error = ((int)response.StatusCode).ToString();
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			Debug.Log("WWW " + url + ": " + (error ?? m_Bytes.Length + " bytes"));
		}

		public string error { get; }
		/// <summary>
		/// The request has already finished in the constructor, so isDone is always true, where
		/// Unity's WWW completes over later frames.
		/// </summary>
		public bool isDone { get { return true; } }
		public int bytesDownloaded { get { return m_Bytes.Length; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }

		/// <summary>Takes the size from a JPEG's frame header; the pixels are not kept.</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			for (int i = 2; i + 8 < m_Bytes.Length; i += 2 + (m_Bytes[i + 2] << 8 | m_Bytes[i + 3]))
				if (m_Bytes[i] == 0xFF && m_Bytes[i + 1] >= 0xC0 && m_Bytes[i + 1] <= 0xC2)
				{
					texture.height = m_Bytes[i + 5] << 8 | m_Bytes[i + 6];
					texture.width = m_Bytes[i + 7] << 8 | m_Bytes[i + 8];
					return;
				}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
