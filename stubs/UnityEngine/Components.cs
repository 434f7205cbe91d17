// Stand-in for the Unity engine: GUI, textures, physics, navigation, sound, rendering and WWW, written
// from what the game scripts call. Textures and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class Texture : Object {
		public Texture (string name) { this.name = name; }
	}

	public class GUIStyle {}

	// Records what each frame draws.
	public static class GUI {
		internal static readonly List<string> drawn = new List<string>();
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		public static void DrawTexture (Rect position, Texture image) { drawn.Add("texture " + (image != null ? image.name : "none") + " " + position); }
		public static void Label (Rect position, string text, GUIStyle style) { drawn.Add("label " + text + " " + position); }
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		internal bool shown { get { return active && enabled; } }

		// Its object's position as a fraction of the screen, plus pixelInset.
		public bool HitTest (Vector3 point) {
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return point.x >= x && point.x <= x + pixelInset.width && point.y >= y && point.y <= y + pixelInset.height;
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Camera : Behaviour {
		public static Camera main { get { GameObject o = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(); return o ? (Camera)o.GetComponent(typeof(Camera)) : null; } }
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public readonly Material material = new Material();
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	// Plays a blank clip one second of game time long.
	public class AudioSource : Behaviour {
		public float volume = 1;
		float until = -1;
		public bool isPlaying { get { return Time.time < until; } }
		public void Play () { until = Time.time + 1; }
		public void Stop () { until = -1; }
	}

	// A box around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Contains (Vector3 p) {
			Vector3 d = p - transform.position;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
		}

		// Where along start + dir * t, t in 0..max, the ray enters the box; -1 if it misses.
		internal float Enter (Vector3 start, Vector3 dir, float max) {
			float near = 0, far = max;
			float[] s = { start.x, start.y, start.z }, d = { dir.x, dir.y, dir.z };
			Vector3 c = transform.position;
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (s[i] < lo[i] || s[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - s[i]) / d[i], t2 = (hi[i] - s[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1;
			}
			return near;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	// The nearest collider that a segment or ray meets, skipping those that contain its start.
	public static class Physics {
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit) {
			return Cast(start, (end - start).normalized, (end - start).magnitude, out hit);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) {
			return Cast(origin, direction.normalized, float.MaxValue, out hit);
		}

		static bool Cast (Vector3 start, Vector3 dir, float max, out RaycastHit hit) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject o in Engine.objects.Where(o => o.active))
				foreach (Collider c in o.components.OfType<Collider>()) {
					if (c.Contains(start)) continue;
					float t = c.Enter(start, dir, max);
					if (t >= 0 && t < hit.distance) hit = new RaycastHit { collider = c, distance = t };
				}
			return hit.collider != null;
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, CollidedBelow = 4 }

	// Moves its object; the floor is the height it stood at before its first move.
	public class CharacterController : Collider {
		float floor = float.NaN;

		public CollisionFlags Move (Vector3 motion) {
			if (float.IsNaN(floor)) floor = transform.position.y;
			Vector3 p = transform.position + motion;
			bool below = p.y <= floor;
			if (below) p.y = floor;
			transform.position = p;
			return below ? CollisionFlags.CollidedBelow : CollisionFlags.None;
		}
	}

	// Moves its object toward the destination on x and z at its speed, each frame after Update.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? destination;

		public void SetDestination (Vector3 target) { destination = target; }

		internal void Step () {
			if (destination == null) return;
			Vector3 p = transform.position, gap = destination.Value - p;
			gap.y = 0;
			float step = speed * Time.deltaTime;
			transform.position = gap.magnitude <= step ? new Vector3(destination.Value.x, p.y, destination.Value.z) : p + gap.normalized * step;
		}
	}

	// A real HTTP GET; the http_proxy setting is honoured.
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;
		public WWW (string url) { request = client.GetStringAsync(url); }
		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}
}
