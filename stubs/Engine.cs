// Stand-in for the Unity engine (UnityEngine): its static services and the frame loop that the host
// side (Play, tests) runs. Not Unity: only what the game's scripts call, with plain behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host side's handle on the engine: the scene, the frame loop and what a player sees and hears.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<int> build;
		public static Action<AudioClip> sound;
		public static bool quit;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<(MonoBehaviour, IEnumerator)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Calls a script's method by name, public or not, with the value where it takes one.
		internal static bool Call(Component c, string name, object value = null)
		{
			if (!(c is MonoBehaviour)) return false;
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
			return true;
		}

		// Calls the method on each of the object's scripts; the count of those that have it.
		internal static int Tell(GameObject go, string name, object value) =>
			go.components.ToList().Count(c => Call(c, name, value));

		static void Send(string name, object value = null)
		{
			foreach (var go in objects.ToList())
				if (go.active) Tell(go, name, value);
		}

		internal static List<Collider> Colliders() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>()).ToList();

		// Forgets every object, kept ones too, and the input: a new run.
		public static void Reset()
		{
			foreach (var go in objects.ToList()) Kill(go);
			coroutines.Clear();
			doomed.Clear();
			touching.Clear();
			Input.keys.Clear();
			Input.button = false;
			Application.pending = null;
			Time.time = 0;
			quit = false;
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (var go in objects.ToList())
				foreach (var s in go.components.OfType<MonoBehaviour>().ToList())
					if (go.active && !s.started)
					{
						s.started = true;
						Call(s, "Start");
					}
			Send("FixedUpdate");
			Step();
			if (Input.GetMouseButtonDown(0))
				foreach (var go in objects.ToList())
					if (go.active && go.guiTexture != null && go.guiTexture.HitTest(Input.mousePosition)) Tell(go, "OnMouseDown", null);
			Send("Update");
			foreach (var co in coroutines.ToList())
				if (!co.Item1 || !co.Item2.MoveNext()) coroutines.Remove(co);
			Send("LateUpdate");
			GUI.labels.Clear();
			Send("OnGUI");
			foreach (var o in doomed.ToList()) Kill(o);
			doomed.Clear();
			if (Application.pending is int level)
			{
				Application.pending = null;
				Load(level);
			}
			Input.lastKeys = new HashSet<string>(Input.keys);
			Input.lastButton = Input.button;
		}

		// Every object not kept goes, the host builds the level, then every script hears of it.
		public static void Load(int level)
		{
			foreach (var go in objects.ToList())
				if (!go.kept) Kill(go);
			Application.loadedLevel = level;
			build(level);
			Send("OnLevelWasLoaded", level);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (!(o is GameObject go)) return;
			objects.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) Kill(child.gameObject);
		}

		// Rigidbodies move (mass 1, no collision response), then overlaps that begin or end are told.
		static void Step()
		{
			float dt = Time.deltaTime;
			foreach (var go in objects.ToList())
			{
				var body = go.rigidbody;
				if (!go.active || body == null) continue;
				body.velocity += body.force * dt;
				body.velocity *= Math.Max(0, 1 - body.drag * dt);
				go.transform.position += body.velocity * dt;
				body.force = Vector3.zero;
			}
			var all = Colliders();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.rigidbody == null && b.rigidbody == null || Physics.ignored.Contains((a, b))) continue;
					bool now = a.bounds.Intersects(b.bounds);
					if (now == touching.Contains((a, b))) continue;
					if (now) touching.Add((a, b)); else touching.Remove((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger && !now) continue;
					string message = trigger ? "OnTriggerEnter" : now ? "OnCollisionEnter" : "OnCollisionExit";
					Tell(a.gameObject, message, trigger ? b : (object)new Collision { gameObject = b.gameObject });
					Tell(b.gameObject, message, trigger ? a : (object)new Collision { gameObject = a.gameObject });
				}
		}
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		internal static int? pending;
		public static void LoadLevel(int index) => pending = index;
		public static void Quit() => Engine.quit = true;
	}

	// Set by the host side: the keys held, the left button and the pointer in pixels (origin bottom-left).
	public static class Input
	{
		public static readonly HashSet<string> keys = new HashSet<string>();
		public static bool button;
		public static Vector3 mousePosition;
		internal static HashSet<string> lastKeys = new HashSet<string>();
		internal static bool lastButton;
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKeyDown(string name) => keys.Contains(name) && !lastKeys.Contains(name);
		public static bool GetMouseButton(int button) => button == 0 && Input.button;
		public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !lastButton;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return Engine.Colliders().Any(c => c.bounds.Enter(ray) is float d && d <= maxDistance);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class GUI
	{
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text) => labels.Add(text);
	}
}
