// Stand-in for the Unity engine (UnityEngine): a plain scene of GameObjects and the frame loop that calls
// the scripts, with only the members this project uses. No physics, rendering, sound or input device:
// the host (example/) builds the scenes and delivers taps and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: the scene, the frame loop and the scene builders.</summary>
	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> labels = new List<string>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Timed> invokes = new List<Timed>();
		static readonly List<Timed> coroutines = new List<Timed>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;
		internal static string pendingScene;
		internal static (float x, float y)? tap;

		internal class Timed
		{
			public MonoBehaviour target;
			public string method;
			public double due, rate;
			public IEnumerator routine;
		}

		/// <summary>Empties the scene and builds the named one.</summary>
		public static void Load(string scene)
		{
			objects.Clear(); components.Clear(); doomed.Clear(); invokes.Clear(); coroutines.Clear();
			pendingScene = null;
			scenes[scene]();
		}

		public static void Tap(float x, float y) => tap = (x, y);

		public static void Frame()
		{
			now += Time.deltaTime;
			var list = components.OfType<MonoBehaviour>().ToArray();
			foreach (var c in list)
				if (!c.awoken && Alive(c)) { c.awoken = true; Call(c, "Awake"); }
			foreach (var c in list)
				if (!c.started && Alive(c))
				{
					c.started = true;
					if (Call(c, "Start") is IEnumerator routine) Resume(new Timed { target = c, routine = routine });
				}
			Each(list, "Update");
			foreach (var co in coroutines.ToArray())
				if (!Alive(co.target)) coroutines.Remove(co);
				else if (co.due <= now + 1e-6) Resume(co);
			Each(list, "LateUpdate");
			labels.Clear();
			Each(list, "OnGUI");
			tap = null;
			invokes.RemoveAll(i => i.target.destroyed);
			foreach (var i in invokes.ToArray())
			{
				if (i.due > now + 1e-6 || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				Call(i.target, i.method);
			}
			foreach (var o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			if (pendingScene != null) Load(pendingScene);
		}

		static bool Alive(MonoBehaviour c) => !c.destroyed && c.gameObject.activeInHierarchy;

		static void Each(MonoBehaviour[] list, string method)
		{
			foreach (var c in list)
				if (c.started && Alive(c)) Call(c, method);
		}

		static void Resume(Timed co)
		{
			coroutines.Remove(co);
			if (!co.routine.MoveNext()) return;
			co.due = co.routine.Current is WaitForSeconds w ? now + w.seconds : now;
			coroutines.Add(co);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
				g.transform.SetParent(null);
				objects.Remove(g);
				foreach (var c in g.components) { c.destroyed = true; components.Remove(c); }
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
		}

		/// <summary>Calls a script's method by name, whatever its access; an exception is logged, as Unity does.</summary>
		internal static object Call(Component c, string name, params object[] args)
		{
			var m = Method(c, name);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static bool Receives(Component c, string name) => Method(c, name) != null;

		static MethodInfo Method(Component c, string name)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>False for a missing or destroyed object, as in Unity's "if (obj)".</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			if (o) Engine.doomed.Add(o);
		}

		public static void DestroyObject(Object o) => Destroy(o);

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public bool CompareTag(string value) => tag == value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>Finds an active object only.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var receivers = components.Where(c => Engine.Receives(c, methodName)).ToArray();
			foreach (var c in receivers) Engine.Call(c, methodName, value);
			if (receivers.Length == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Timed { target = this, method = methodName, due = Engine.now + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
	}

	/// <summary>Position and rotation are world values; a parent's move does not carry its children.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public void SetParent(Transform value)
		{
			parent?.children.Remove(this);
			parent = value;
			value?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }
		/// <summary>
		/// Unlike Unity, the angles are returned as stored, not brought into 0 to 360.
		/// </summary>
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
		public Vector3 up => rotation * Vector3.up;
		/// <summary>
		/// The angles are added to the stored Euler values, where Unity composes rotations, so
		/// results can differ once more than one angle is non-zero.
		/// </summary>
		public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 point)
		{
			var d = point - position;
			float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler(pitch * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => default;
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	/// <summary>Kept as Euler angles in degrees, applied z, then x, then y, as Unity does.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var e = q.eulerAngles * Mathf.Deg2Rad;
			v = new Vector3(v.x * MathF.Cos(e.z) - v.y * MathF.Sin(e.z), v.x * MathF.Sin(e.z) + v.y * MathF.Cos(e.z), v.z);
			v = new Vector3(v.x, v.y * MathF.Cos(e.x) - v.z * MathF.Sin(e.x), v.y * MathF.Sin(e.x) + v.z * MathF.Cos(e.x));
			return new Vector3(v.x * MathF.Cos(e.y) + v.z * MathF.Sin(e.y), v.y, v.z * MathF.Cos(e.y) - v.x * MathF.Sin(e.y));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		/// <summary>
		/// Unlike Unity, which prints three decimals, the components print in their plain form,
		/// e.g. RGBA(1, 0.92, 0.016, 1) for yellow.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Clamp01(float t) => Math.Clamp(t, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) delta -= 360;
			return a + delta * Clamp01(t);
		}
	}

	public static class Time
	{
		/// <summary>Lives across scene loads.</summary>
		public static float timeScale = 1;
		/// <summary>
		/// Each frame lasts a fixed 0.02 seconds times timeScale, unlike Unity, where frame time
		/// varies.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextDouble is below 1, so max is never returned here, unlike Unity's float Range, which
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>In memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingScene = name;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class GUI
	{
		/// <summary>Keeps the label for the host; true once for a tap inside the rect.</summary>
		public static bool Button(Rect rect, string text)
		{
			Engine.labels.Add(text);
			var tap = Engine.tap;
			if (tap == null || tap.Value.x < rect.x || tap.Value.x > rect.x + rect.width || tap.Value.y < rect.y
				|| tap.Value.y > rect.y + rect.height)
				return false;
			Engine.tap = null;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>Clips do not play; the parameters are kept for the host to read.</summary>
	public class Animator : Component
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetInteger(string name, int value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetBool(string name, bool value) => values[name] = value;
	}

	/// <summary>Clips do not play.</summary>
	public class Animation : Component
	{
		public void Play(string animation) { }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float rpm, suspensionDistance;

		// No ground here, so the wheel hangs at its full suspension drop below the collider's object.
		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position - transform.up * suspensionDistance;
			quat = transform.rotation;
		}
	}

	public class Collision
	{
		public Collision(GameObject other) => gameObject = other;
		public GameObject gameObject { get; }
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Empty, unlike Unity, which plays the source's clip.
		/// </summary>
		public void Play() { }
	}

	public class AudioListener : Component { }

	public class Sprite : Object { }
}
