// Stand-in for the Unity engine's built-in components and services (UnityEngine.dll): only the
// members that src/ calls, plus fields that example/ sets. Sound, animation and drawing are not
// rendered: they keep the state the scripts set. Colliders are boxes aligned with the axes.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool down, up;
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen {
		public static int width = 1136, height = 640;
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.pending = name; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		/// <summary>
		/// Values live only in this dictionary for the life of the process, whereas Unity's
		/// PlayerPrefs writes them to disk so they outlast the run.
		/// </summary>
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class SystemInfo {
		public static readonly string deviceUniqueIdentifier =
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public class AudioSource : Behaviour {
		public float pitch = 1, time;
		public bool isPlaying;
		public void Play() { isPlaying = true; time = 0; }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	public class Animator : Behaviour {
		// The current state's hash, set by the scene.
		public int state;
		public Dictionary<string, bool> parameters;
		public void SetBool(string name, bool value) { (parameters ??= new Dictionary<string, bool>())[name] = value; }
		public void SetTrigger(string name) { SetBool(name, true); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = state }; }
		/// <summary>
		/// string.GetHashCode differs from one .NET process to the next, unlike Unity's fixed hash,
		/// so these values only match others computed in the same run.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }
	}

	public class TrailRenderer : Behaviour { }

	public class LineRenderer : Behaviour {
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>
		/// The first enabled camera in the scene is taken, where Unity's Camera.main looks for the
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.All<Camera>().Find(c => c.enabled); } }

		// A perspective ray from the camera's position, looking along +z.
		public Ray ScreenPointToRay(Vector3 p) {
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360), h = Screen.height / 2f;
			return new Ray(transform.position, new Vector3((p.x - Screen.width / 2f) / h * t, (p.y - h) / h * t, 1));
		}
	}

	public class Collider : Behaviour {
		public Vector3 size = new Vector3(1, 1, 1);
		Vector3 half { get { return Vector3.Scale(size, transform.lossyScale) / 2; } }
		internal Vector3 min { get { return transform.position - half; } }
		internal Vector3 max { get { return transform.position + half; } }
		internal bool Overlaps(Collider o) {
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public static class Physics {
		// The nearest box that the ray enters within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.All<Collider>()) {
				if (!c.enabled) continue;
				float near = 0, far = maxDistance;
				Vector3 lo = c.min, hi = c.max;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (direction[i] == 0) {
						if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1;
						continue;
					}
					float a = (lo[i] - origin[i]) / direction[i], b = (hi[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near > far) continue;
				maxDistance = near;
				hitInfo = new RaycastHit { point = origin + direction * near, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
