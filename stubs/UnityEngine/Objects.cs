// Stand-in for the Unity engine: objects, components and scripts, written from what the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed or absent object tests false.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// Takes effect at the end of the frame, with the object's children.
		public static void Destroy (Object o) {
			// Only a GameObject is queued; a component passed here is ignored, unlike Unity, which
			// removes it from its object.
			if (o is GameObject) Engine.toDestroy.Add((GameObject)o);
		}

		public static void DontDestroyOnLoad (Object o) {
			if (o is GameObject) ((GameObject)o).kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool kept;
		bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		// Calls the method on every script of the object, private ones too.
		public void SendMessage (string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				var method = Engine.Method(script.GetType(), methodName);
				if (method == null) continue;
				received = true;
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.active && o.name == name); }
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(o => o.active && o.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Runs to the first yield now, then a step a frame; a yielded WWW is waited for.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext()) Engine.coroutines.Add(Tuple.Create(this, routine));
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Transform : Component {
		/// <summary>
		/// A plain field: a child keeps its position when its parent moves, unlike Unity, where
		/// position follows the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		public Transform parent;

		/// <summary>
		/// Adds to the Euler angles, unlike Unity, which composes the turn with the current
		/// rotation in local space; they differ once several angles are non-zero.
		/// </summary>
		public void Rotate (float x, float y, float z) { localEulerAngles = localEulerAngles + new Vector3(x, y, z); }

		// Rotates about z, then x, then y, as the engine applies Euler angles.
		public Vector3 TransformDirection (Vector3 v) {
			Vector3 r = localEulerAngles * Mathf.Deg2Rad;
			float cz = (float)Math.Cos(r.z), sz = (float)Math.Sin(r.z);
			v = new Vector3(v.x * cz - v.y * sz, v.x * sz + v.y * cz, v.z);
			float cx = (float)Math.Cos(r.x), sx = (float)Math.Sin(r.x);
			v = new Vector3(v.x, v.y * cx - v.z * sx, v.y * sx + v.z * cx);
			float cy = (float)Math.Cos(r.y), sy = (float)Math.Sin(r.y);
			return new Vector3(v.x * cy + v.z * sy, v.y, -v.x * sy + v.z * cy);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {}
	}
}
