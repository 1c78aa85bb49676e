// Stand-in for the Unity engine's objects and components: game objects that hold components
// and are found by name in the loaded scene, behaviours, the camera, sprites, audio and the 2D
// physics components. Only the members the game's scripts call, and those the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>As in Unity, a new object belongs to the loaded scene.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

		public static GameObject Find (string name) { return Engine.objects.Find(o => o.name == name); }
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(routine); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>An orthographic camera; the main camera is the first one in the scene.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main { get { return Engine.FindAll<Camera>().FirstOrDefault(); } }

		public Vector3 WorldToScreenPoint (Vector3 p) {
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * pixels, Screen.height / 2f + (p.y - c.y) * pixels, p.z - c.z);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object {
	}

	public class Font : Object {
	}

	/// <summary>Plays by reporting the clip's name to the host.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play () { Engine.output("[sound] " + clip.name); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		public float mass = 1;

		public void AddForce (Vector2 force) {
			velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
		}
	}

	/// <summary>
	/// Every collider is tested as an upright box of half size Half with its edges rounded by
	/// Round: a circle is a point rounded by its radius, a box has no rounding.
	/// </summary>
	public class Collider2D : Behaviour {
		internal virtual Vector2 Half { get { return new Vector2(0, 0); } }
		internal virtual float Round { get { return 0; } }

		internal bool Overlaps (Collider2D other) {
			float dx = Math.Abs(transform.position.x - other.transform.position.x) - Half.x - other.Half.x;
			float dy = Math.Abs(transform.position.y - other.transform.position.y) - Half.y - other.Half.y;
			float round = Round + other.Round;
			return (dx < 0 && dy < 0) || Math.Pow(Math.Max(dx, 0), 2) + Math.Pow(Math.Max(dy, 0), 2) < round * round;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override float Round { get { return radius; } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Half { get { return size * 0.5f; } }
	}

	public class Collision2D {
		public GameObject gameObject;
	}
}
