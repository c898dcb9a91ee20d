// Stand-in for the Unity engine's objects and frame loop (UnityEngine.dll): only the members that
// src/ calls, plus Engine, AddComponent and the settable statics that example/ uses to build
// scenes and drive frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// A deep copy of the object and its children; fields that point into the copied tree are
		// pointed at the copies, as Unity does.
		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			GameObject g = (GameObject)original, copy = Copy(g, null, map);
			copy.name = g.name + "(Clone)";
			copy.transform.localPosition = g.transform.position;
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var g = (GameObject)Instantiate(original);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(g.name) { isStatic = g.isStatic, active = g.active };
			Transform from = g.transform, to = c.transform;
			if (parent != null) to.parent = parent;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.rotation = from.rotation;
			map[g] = c;
			map[from] = to;
			foreach (Component k in g.components) {
				Component n = k.Clone();
				n.gameObject = c;
				if (n is MonoBehaviour m) m.started = false;
				c.components.Add(n);
				map[k] = n;
			}
			foreach (Transform k in from.kids) Copy(k.gameObject, to, map);
			return c;
		}

		/// <summary>
		/// Unity removes a destroyed object at the end of the frame and also destroys a component
		/// passed in. Here a GameObject leaves the scene at once, and a component argument does
		/// nothing.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g) {
				g.transform.parent = null;
				Engine.roots.Remove(g);
			}
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool isStatic;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add(this);
		}

		// Active, with active parents, in the loaded scene.
		public bool activeInHierarchy {
			get { return active && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			// Unity calls Awake at once on a new component; here nothing is called until Start in
			// the next Frame.
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) { return Engine.Walk().FirstOrDefault(g => g.name == name); }

		public void SendMessage(string methodName, object value = null) {
			if (!Engine.Send(this, methodName, value)) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public static void print(object message) { Console.WriteLine(message); }
	}

	// Rotation is the object's own and is not applied to children.
	public class Transform : Component {
		Transform up;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				if (up == null) Engine.roots.Remove(gameObject); else up.kids.Remove(this);
				up = value;
				if (up == null) Engine.roots.Add(gameObject); else up.kids.Add(this);
				position = p;
			}
		}

		internal Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }

		public Vector3 position {
			get { return up == null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition); }
			set {
				if (up == null) { localPosition = value; return; }
				Vector3 d = value - up.position, s = up.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public Transform FindChild(string name) { return kids.Find(k => k.gameObject.name == name); }
	}

	// The scene and the frame loop, driven by example/.
	public static class Engine {
		public static List<GameObject> roots = new List<GameObject>();
		public static string scene, pending;
		public static Func<string, bool> build;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static IEnumerable<GameObject> Walk() { return roots.ToList().SelectMany(Walk); }
		static IEnumerable<GameObject> Walk(GameObject g) {
			return g.active ? new[] { g }.Concat(g.transform.kids.ToList().SelectMany(k => Walk(k.gameObject))) : Enumerable.Empty<GameObject>();
		}

		public static List<T> All<T>() where T : Component { return Walk().SelectMany(g => g.components.OfType<T>()).ToList(); }

		// The current scene is destroyed and the named one built; a scene that build does not know
		// leaves the current one.
		public static void Load(string name) {
			List<GameObject> old = roots;
			roots = new List<GameObject>();
			if (!build(name)) {
				roots = old;
				Console.WriteLine("scene " + name + " is not built here");
				return;
			}
			scene = name;
			touching.Clear();
		}

		public static void Frame() {
			// Every frame lasts exactly 1/30 second, where Unity measures real time, so waits map
			// to whole frames: wait 1 is 30 frames.
			Time.deltaTime = 1 / 30f;
			Time.time += Time.deltaTime;
			foreach (AudioSource a in All<AudioSource>()) if (a.isPlaying) a.time += Time.deltaTime;
			List<MonoBehaviour> list = All<MonoBehaviour>();
			foreach (MonoBehaviour b in list) {
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in list) if (b.started && Live(b)) Call(b, "Update");
			Triggers();
			Input.down = Input.up = false;
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		static bool Live(Behaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		// Calls a script's method by name; an exception is printed and the frame goes on.
		static bool Call(object target, string method, object arg = null) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		// Calls the method on each script of the object; false when none has it.
		internal static bool Send(GameObject g, string method, object arg) {
			bool received = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) received |= Call(b, method, arg);
			return received;
		}

		// OnTriggerEnter goes to both objects of each pair of colliders that began to overlap.
		static void Triggers() {
			// Every pair of enabled colliders counts, with none of the trigger flag or rigidbody
			// that Unity needs. Only OnTriggerEnter is sent, never Stay or Exit.
			List<Collider> cs = All<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++) {
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], b = cs[j];
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
			touching = now;
		}
	}
}
