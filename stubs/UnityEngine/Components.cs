// Stand-in for the game engine's built-in components and services: transforms, box physics, the camera,
// audio, animation flags, time, input fed by the start, PlayerPrefs in a file, and the application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent is null)
				{
					localPosition = value;
					return;
				}
				var s = parent.lossyScale;
				var p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		/// <summary>Keeps the world position and rotation.</summary>
		public void SetParent(Transform newParent)
		{
			var pos = position;
			var rot = rotation;
			parent?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = pos;
			rotation = rot;
			foreach (var t in Tree()) t.gameObject.Refresh();
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		/// <summary>This transform and all below it.</summary>
		public IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	/// <summary>An axis-aligned box of the given size, centred on its transform.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal bool Overlaps(Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) * 2f < size.x + o.size.x && Math.Abs(a.y - b.y) * 2f < size.y + o.size.y
				&& Math.Abs(a.z - b.z) * 2f < size.z + o.size.z;
		}

		/// <summary>Distance along the ray where it enters the box; a ray starting inside does not hit it.</summary>
		internal float Enter(Ray ray)
		{
			float near = 0f, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			Vector3 c = transform.position;
			float[] lo = { c.x - size.x / 2f, c.y - size.y / 2f, c.z - size.z / 2f }, hi = { c.x + size.x / 2f, c.y + size.y / 2f, c.z + size.z / 2f };
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				inside &= o[i] > lo[i] && o[i] < hi[i];
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return inside || near > far ? -1f : near;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (var c in Engine.Active<Collider>())
			{
				float t = c.Enter(ray);
				if (t >= 0f && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { transform = c.transform, distance = t };
				}
			}
			return hitInfo.transform != null;
		}

		/// <summary>Trigger enter and exit between boxes of which at least one is a trigger.</summary>
		internal static void Step()
		{
			var all = Engine.Active<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
				}
			}
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray()) Tell("OnTriggerEnter", a, b);
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy).ToArray()) Tell("OnTriggerExit", a, b);
			touching = now;
		}

		static void Tell(string message, Collider a, Collider b)
		{
			a.gameObject.Send(message, b);
			b.gameObject.Send(message, a);
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2
	}

	/// <summary>A perspective camera on a fixed screen of Width by Height pixels.</summary>
	public class Camera : Behaviour
	{
		public const float Width = 1280f, Height = 720f, FieldOfView = 60f;

		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		static float Tan => (float)Math.Tan(FieldOfView * Math.PI / 360.0);

		public Ray ScreenPointToRay(Vector3 position)
		{
			var d = new Vector3((position.x / Width * 2f - 1f) * Tan * Width / Height, (position.y / Height * 2f - 1f) * Tan, 1f);
			return new Ray(transform.position, transform.rotation * (d * (1f / d.magnitude)));
		}

		internal bool Sees(Vector3 point)
		{
			var p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return p.z > 0.3f && p.z < 1000f && Math.Abs(p.x / p.z) <= Tan * Width / Height && Math.Abs(p.y / p.z) <= Tan;
		}
	}

	/// <summary>Visible while its position lies in the main camera's view.</summary>
	public class Renderer : Component
	{
		public bool isVisible { get; private set; }

		internal static void CheckVisibility()
		{
			var cam = Camera.main;
			foreach (var r in Engine.Active<Renderer>())
			{
				bool seen = cam != null && cam.Sees(r.transform.position);
				if (seen == r.isVisible) continue;
				r.isVisible = seen;
				foreach (var b in r.gameObject.components.OfType<MonoBehaviour>().Where(b => b.live).ToArray())
				{
					b.Send(seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}
	}

	public static class RenderSettings
	{
		public static bool fog = true;
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>Plays its clip for the clip's length of real time, or until paused; a looping clip goes on.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float endsAt;

		public bool isPlaying => playing && (loop || Time.unscaledTime < endsAt);

		public void Play()
		{
			if (clip is null) return;
			playing = true;
			endsAt = Time.unscaledTime + clip.length;
			Engine.Report("sound " + name + ": " + clip.name);
		}

		public void Pause()
		{
			if (isPlaying) Engine.Report("sound " + name + " paused");
			playing = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioReverbFilter : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name) => Engine.Report(this.name + " animation " + name);

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			Engine.Report(this.name + " " + name + " " + value.ToString().ToLowerInvariant());
		}

		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Report(name + " particles");
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	/// <summary>The element's rectangle on the screen, in pixels from the bottom left.</summary>
	public class RectTransform : Component
	{
		public Vector2 min, size;
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) =>
			screenPoint.x >= rect.min.x && screenPoint.x <= rect.min.x + rect.size.x
			&& screenPoint.y >= rect.min.y && screenPoint.y <= rect.min.y + rect.size.y;
	}

	public class Sprite : Object
	{
		public Sprite(string name) => this.name = name;
	}

	public static class Time
	{
		static float scale = 1f;
		public static float deltaTime, time, unscaledTime, fixedTime;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;

		public static float timeScale
		{
			get => scale;
			set
			{
				if (scale == value) return;
				scale = value;
				Engine.Report("time scale " + value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Report("log " + message);
	}

	public enum KeyCode
	{
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape, Space
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public int fingerId;
		public TouchPhase phase;
	}

	/// <summary>Input for the current frame, fed by the start; keys, button edges, axes and touches last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down, up;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touches = new List<Touch>();
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		public static bool GetMouseButtonDown(int button) => button == 0 && down;

		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static bool GetMouseButton(int button) => button == 0 && held;

		/// <summary>"Mouse X" and "Mouse Y": the mouse's movement this frame, a tenth of a unit a pixel.</summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) => touches[index];

		public static void PressKey(KeyCode key) => keys.Add(key);

		/// <summary>Moves the mouse to the point; "down" or "up" also presses or lifts the left button.</summary>
		public static void Mouse(Vector2 point, string action)
		{
			axes["Mouse X"] = (point.x - mousePosition.x) * 0.1f;
			axes["Mouse Y"] = (point.y - mousePosition.y) * 0.1f;
			mousePosition = point;
			down |= action == "down";
			up |= action == "up";
			held = action == "down" || held && action != "up";
		}

		public static void AddTouch(int fingerId, Vector2 point, TouchPhase phase)
		{
			var delta = phase != TouchPhase.Began && fingers.TryGetValue(fingerId, out var last) ? point - last : new Vector2(0f, 0f);
			fingers[fingerId] = point;
			touches.Add(new Touch { fingerId = fingerId, position = point, deltaPosition = delta, phase = phase });
		}

		internal static void EndFrame()
		{
			keys.Clear();
			axes.Clear();
			touches.Clear();
			down = up = false;
		}
	}

	/// <summary>Kept in a file (FilePath) that survives a restart once Save has run.</summary>
	public static class PlayerPrefs
	{
		static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		static Dictionary<string, string> values;

		public static string FilePath
		{
			get => path;
			set
			{
				path = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
				{
					foreach (var line in File.ReadAllLines(path))
					{
						var kv = line.Split('\t', 2);
						if (kv.Length == 2) values[kv[0]] = kv[1];
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";

		public static void SetString(string key, string value) => Values[key] = value;

		public static float GetFloat(string key) =>
			Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;

		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);

		public static void Save() => File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value));
	}

	public enum SystemLanguage
	{
		English,
		Portuguese,
		Russian
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>From LANG: ru gives Russian, pt Portuguese, anything else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				var lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("ru") ? SystemLanguage.Russian : lang.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.English;
			}
		}

		public static void OpenURL(string url) => Engine.Report("open " + url);

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.Report("quit");
		}
	}

	public class AsyncOperation
	{
		internal string scene;

		public float progress { get; internal set; }
	}
}
