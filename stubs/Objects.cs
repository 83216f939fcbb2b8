// Stand-in for the Unity engine (UnityEngine): its objects and components, only the members that the
// game's scripts call, with plain behaviour. Not Unity; Play plays the engine's part with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		// A destroyed object compares as null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		public static void Destroy(Object obj) => Engine.doomed.Add(obj);
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here; Unity also accepts a component, clones its
			// object and returns the matching component of the copy.
			var copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal bool kept;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		// A copy of this object and its children, each script with its field values, then awoken.
		internal GameObject Clone(Transform parent)
		{
			var go = new GameObject(name) { tag = tag, active = active };
			foreach (var c in components)
				if (!(c is Transform)) go.components.Add(c.Copy(go));
			go.transform.parent = parent;
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			go.transform.localScale = transform.localScale;
			foreach (Transform child in transform)
				child.gameObject.Clone(go.transform);
			foreach (var c in go.components)
				Engine.Call(c, "Awake");
			return go;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public Camera camera => (Camera)GetComponent(typeof(Camera));
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			if (active && Engine.Tell(this, methodName, value) == 0)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
		public GUITexture guiTexture => gameObject.guiTexture;
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

		internal virtual Component Copy(GameObject owner)
		{
			// This is a shallow copy, so a reference to another object of the original hierarchy
			// still points at the original, whereas Unity's Instantiate remaps such references to
			// the clones.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine_Auto(IEnumerator routine) => Engine.coroutines.Add((this, routine));
		internal override Component Copy(GameObject owner)
		{
			var c = (MonoBehaviour)base.Copy(owner);
			c.started = false;
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 local;
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Rotation and localScale are kept apart from the parent's, whereas in Unity rotation is
		/// the world rotation, combined with the parent's.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// World position: the parent's position plus the local offset.
		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale to the local offset.
			get => up is null ? local : up.position + local;
			set => local = up is null ? value : value - up.position;
		}
		public Transform parent
		{
			get => up;
			set
			{
				var p = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
			}
		}
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Material { public int renderQueue = 2000; }

	public class Renderer : Component
	{
		public Material material = new Material();
		public Bounds bounds => Bounds.Of(transform);
		internal override Component Copy(GameObject owner)
		{
			var r = (Renderer)base.Copy(owner);
			r.material = new Material { renderQueue = material.renderQueue };
			return r;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Bounds bounds => Bounds.Of(transform);
	}

	public class TerrainCollider : Collider { }

	public class Collision { public GameObject gameObject; }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		internal Vector3 force;
		public void AddForce(Vector3 force) => this.force += force;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Where(o => o.active && o.tag == "MainCamera").Select(o => o.camera).FirstOrDefault(c => c != null);
		public float pixelWidth => Screen.width;
		public float pixelHeight => Screen.height;
		/// <summary>
		/// This is the identity by default, unlike Unity, which builds a perspective projection
		/// from the camera's field of view and aspect.
		/// </summary>
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;

		// View space (z flipped, as Unity's), the projection, then the viewport in pixels; z is the distance in front.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = transform.rotation.Unrotate(position - transform.position);
			var c = projectionMatrix * new Vector4(v.x, v.y, -v.z, 1);
			return new Vector3((c.x / c.w + 1) / 2 * pixelWidth, (c.y / c.w + 1) / 2 * pixelHeight, v.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) => Engine.sound?.Invoke(clip);
	}

	public class Texture2D : Object
	{
		public readonly int width, height;
		Color[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		// Rows run from the bottom up, as in Unity.
		public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
		/// <summary>
		/// The miplevel argument is ignored and the full-size pixels come back, while Unity returns
		/// the pixels of the requested mip level.
		/// </summary>
		public Color[] GetPixels(int miplevel) => (Color[])pixels.Clone();
	}

	public class GUITexture : Component
	{
		public Texture2D texture;
		// Inside the rectangle centred at the position, localScale x and y wide and high, in viewport units.
		public bool HitTest(Vector3 screenPosition) =>
			Math.Abs(screenPosition.x / Screen.width - transform.position.x) <= transform.localScale.x / 2 &&
			Math.Abs(screenPosition.y / Screen.height - transform.position.y) <= transform.localScale.y / 2;
	}

	public class Terrain : Component { public TerrainData terrainData; }

	public class TerrainData : Object
	{
		float[,] heights = new float[33, 33];
		// A set value is rounded up to the next 2^n + 1 within 33..4097.
		public int heightmapResolution
		{
			get => heights.GetLength(0);
			set
			{
				int r = 33;
				while (r < value && r < 4097) r = r * 2 - 1;
				heights = new float[r, r];
			}
		}
		public int heightmapWidth => heightmapResolution;
		public int heightmapHeight => heightmapResolution;
		public void SetHeights(int xBase, int yBase, float[,] values)
		{
			for (int y = 0; y < values.GetLength(0); y++)
				for (int x = 0; x < values.GetLength(1); x++)
					heights[yBase + y, xBase + x] = values[y, x];
		}
		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			var values = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					values[y, x] = heights[yBase + y, xBase + x];
			return values;
		}
	}
}
