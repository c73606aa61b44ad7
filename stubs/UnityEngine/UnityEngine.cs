// A plain stand-in for the Unity engine, not the engine: only the members the game's scripts call,
// and what a host needs to build a scene in code and run it frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static readonly List<GameObject> doomed = new List<GameObject>();

		/// <summary>Clones the object, or a component's object, with its components' fields; the clone is active.</summary>
		public static Object Instantiate (Object original) {
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = source.transform.position;
			// Only the source's own components are copied, not its children, and the copy is
			// active even if the source is inactive. Unity copies the whole hierarchy with its
			// active state and remaps references between the copied objects, while MemberwiseClone
			// leaves them pointing at the source.
			foreach (var c in source.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			foreach (var k in copy.components) Send(k, "Awake");
			return original is Component ? copy.GetComponent(original.GetType()) : copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var copy = Instantiate(original);
			(copy as GameObject ?? ((Component)copy).gameObject).transform.position = position;
			return copy;
		}

		/// <summary>
		/// A component passed here fails the cast and throws, unlike Unity, which destroys just
		/// that component. Only this object leaves the scene list here, while Unity also destroys
		/// its children.
		/// </summary>
		public static void Destroy (Object o) => doomed.Add((GameObject)o);

		internal static void Send (Component c, string message, params object[] args) =>
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public string tag;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find (string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy) Send(c, "Awake");
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		internal Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponentInChildren<T> () {
			return GetComponent<T>() ?? scene.Where(g => g.transform.parent == transform)
				.Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T>();
	}

	public class MonoBehaviour : Component {
	}

	public class HideInInspector : Attribute {
	}

	public class Transform : Component {
		private Vector3 local;
		private Transform up;

		public Transform parent {
			get => up;
			set { var world = position; up = value; position = world; }
		}

		public Vector3 position {
			get => up == null ? local : up.position + local;
			set => local = up == null ? value : value - up.position;
		}

		public void Translate (Vector3 translation) => position += translation;
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance (Vector2 a, Vector2 b) => new Vector3(a.x - b.x, a.y - b.y, 0).magnitude;

		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var way = target - current;
			var length = way.magnitude;
			return length <= maxDistanceDelta ? target : current + way / length * maxDistanceDelta;
		}
	}

	public enum ForceMode2D { Impulse }

	/// <summary>A body of mass 1 without gravity.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce (Vector2 force, ForceMode2D mode) {
			velocity.x += force.x;
			velocity.y += force.y;
		}
	}

	/// <summary>A unit box around its object's position, as is Collider.</summary>
	public class Collider2D : Component {
	}

	public class Collider : Component {
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class SpriteRenderer : Component {
		public Bounds bounds;
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main => GameObject.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		private Vector3 extent => new Vector3(orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2, 1);

		public Vector3 ViewportToWorldPoint (Vector3 p) => transform.position + new Vector3((p.x - 0.5f) * extent.x, (p.y - 0.5f) * extent.y, 0);
		public Vector3 WorldToViewportPoint (Vector3 p) => new Vector3((p.x - transform.position.x) / extent.x + 0.5f, (p.y - transform.position.y) / extent.y + 0.5f, 0);
		public Vector3 ScreenToWorldPoint (Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, 0));
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Input {
		private static bool clicked, down;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// Only button 0 is ever down in this stub; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && down;

		/// <summary>The host clicks at a screen point; the button is down in the next frame.</summary>
		public static void Click (Vector3 screenPoint) {
			mousePosition = screenPoint;
			clicked = true;
		}

		internal static void NextFrame () {
			down = clicked;
			clicked = false;
		}
	}

	public static class Time {
		internal static float frame;
		public static float timeScale = 1;
		public static float deltaTime => frame * timeScale;
	}

	public static class Random {
		public static int Range (int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine(message);
	}

	public static class Application {
		/// <summary>The builders of the levels, by index, that the host registers.</summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		private static readonly HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

		public static void LoadLevel (int index) {
			GameObject.scene.Clear();
			levels[index]();
		}

		/// <summary>Runs one frame: Start where owed, bodies, triggers, Update, then destruction.</summary>
		public static void Frame (float seconds) {
			Time.frame = seconds;
			Input.NextFrame();
			var live = GameObject.scene.Where(g => g.activeInHierarchy).ToList();
			var all = live.SelectMany(g => g.components).ToList();
			foreach (var c in all.Where(c => !c.started)) {
				c.started = true;
				Object.Send(c, "Start");
			}
			foreach (var body in all.OfType<Rigidbody2D>()) {
				body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
			}
			Touch(live, typeof(Collider2D), "OnTriggerEnter2D");
			Touch(live, typeof(Collider), "OnTriggerEnter");
			foreach (var c in all) Object.Send(c, "Update");
			GameObject.scene.RemoveAll(Object.doomed.Contains);
			Object.doomed.Clear();
		}

		/// <summary>Tells both objects of each pair of colliders that begins to overlap.</summary>
		private static void Touch (List<GameObject> live, Type kind, string message) {
			var colliders = live.Select(g => g.GetComponent(kind)).Where(c => c != null).ToList();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					var d = a.transform.position - b.transform.position;
					// Any two colliders trigger here, with no Rigidbody or isTrigger needed. Unity
					// sends trigger messages only when one collider is a trigger and a rigidbody
					// is involved.
					if (Math.Abs(d.x) >= 1 || Math.Abs(d.y) >= 1) {
						touching.Remove((a, b));
					} else if (touching.Add((a, b))) {
						foreach (var c in a.gameObject.components) Object.Send(c, message, b);
						foreach (var c in b.gameObject.components) Object.Send(c, message, a);
					}
				}
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}
