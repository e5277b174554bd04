/*
 * Stand-in for the Unity engine API (Unity 4 names), not the engine: it holds only the members that
 * the game's scripts and the console player call. There is no physics engine, renderer or sound.
 * The player builds the scenes, feeds Input, Time and Screen, and calls the scripts as Unity would.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only null counts as false in this stub; Unity's operator also gives false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object exists) {
			return exists != null;
		}
	}

	public sealed class GameObject : Object {
		/// <summary>The loaded scene's objects; a new GameObject joins it, as in Unity.</summary>
		public static List<GameObject> scene = new List<GameObject>();

		public string tag = "Untagged";

		public Transform transform;

		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>
		/// Any object in the scene list matches by exact name here; Unity's Find skips inactive
		/// objects.
		/// </summary>
		public static GameObject Find(string name) {
			return scene.Find(go => go.name == name);
		}
		/// <summary>
		/// A tag that matches nothing gives null here for any string; Unity throws when the tag is
		/// not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return scene.Find(go => go.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.FindAll(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public Collider collider { get { return gameObject.collider; } }

		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class HideInInspector : Attribute {
	}

	/// <summary>
	/// A child keeps its offset to its parent, so it moves with it; rotation is the object's own.
	/// </summary>
	public class Transform : Component {
		Transform parentTransform;

		Vector3 offset;

		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// A child here follows only its parent's position, not its rotation, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parentTransform ? parentTransform.position + offset : offset; }
			set { offset = parentTransform ? value - parentTransform.position : value; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 stays = position;
				parentTransform = value;
				position = stays;
			}
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
	}

	/// <summary>
	/// Nothing moves a body here: velocity is only stored, whereas Unity's physics moves the body
	/// by it.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 centerOfMass;

		public Vector3 velocity;

		public bool isKinematic;
	}

	/// <summary>
	/// In Unity bounds is read-only and follows the object; here it is a plain field that stays
	/// where it was set.
	/// </summary>
	public class Collider : Component {
		/// <summary>World bounds, set by the scene.</summary>
		public Bounds bounds;
	}

	public class WheelCollider : Collider {
		/// <summary>
		/// All plain fields here; in Unity rpm is read-only and comes from the simulation, and
		/// nothing here acts on the torques.
		/// </summary>
		public float steerAngle, motorTorque, brakeTorque, radius, suspensionDistance, rpm;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public class Physics {
		/// <summary>
		/// The nearest point within distance where the ray enters the bounds of a scene collider,
		/// wheel colliders aside. A collider that the ray starts inside is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			direction = direction * (1 / direction.magnitude);
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool found = false;
			foreach (GameObject go in GameObject.scene) {
				foreach (Collider collider in go.GetComponents<Collider>()) {
					if (collider is WheelCollider) {
						continue;
					}
					Vector3 min = collider.bounds.min, max = collider.bounds.max;
					float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
					Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit);
					Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit);
					Slab(origin.z, direction.z, min.z, max.z, ref enter, ref exit);
					if (enter >= 0 && enter <= exit && enter <= nearest) {
						nearest = enter;
						found = true;
					}
				}
			}
			if (found) {
				hitInfo.point = origin + direction * nearest;
			}
			return found;
		}
		static void Slab(float from, float step, float min, float max, ref float enter, ref float exit) {
			if (step == 0) {
				if (from < min || from > max) {
					exit = float.NegativeInfinity;
				}
				return;
			}
			float a = (min - from) / step, b = (max - from) / step;
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
		}
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}
		public Vector3 min { get { return center - size * 0.5f; } }

		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Contains(Vector3 point) {
			Vector3 a = min, b = max;
			return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator -(Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}
		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) {
			t = t < 0 ? 0 : t > 1 ? 1 : t;
			return from + (to - from) * t;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Degrees about z, then x, then y, as in Unity.</summary>
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}
		static Quaternion Axis(float degrees, float ax, float ay, float az) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	/// <summary>Kept as the translation, rotation and scale it was made of; nothing here renders.</summary>
	public struct Matrix4x4 {
		public Vector3 translation, scale;

		public Quaternion rotation;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4 { translation = pos, rotation = q, scale = s };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float left, float top, float width, float height) {
			x = left;
			y = top;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Blank placeholders for art and sound.</summary>
	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class GUISkin : Object {
	}

	public class AudioClip : Object {
	}

	public class Camera : Behaviour {
	}

	public class AudioSource : Behaviour {
		/// <summary>Told of each clip played; the player prints its name.</summary>
		public static Action<AudioClip> played = delegate {};

		public AudioClip clip;

		public void PlayOneShot(AudioClip clip) {
			played(clip);
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition) {
			Rect r = pixelInset;
			return screenPosition.x >= r.x && screenPosition.x <= r.x + r.width && screenPosition.y >= r.y && screenPosition.y <= r.y + r.height;
		}
	}

	public class GUIStyle {
		public string name;

		public static implicit operator GUIStyle(string str) {
			return new GUIStyle { name = str };
		}
	}

	/// <summary>
	/// Notes what each GUI pass draws, by text or else style name. A button answers true once for a
	/// click that the player queued on that name.
	/// </summary>
	public class GUI {
		public static Matrix4x4 matrix;

		public static GUISkin skin;

		public static List<string> drawn = new List<string>(), clicks = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style) {
			Draw(text, style);
		}
		public static void Label(Rect position, Texture image, GUIStyle style) {
			Draw("", style);
		}
		public static bool Button(Rect position, string text) {
			return Draw(text, null);
		}
		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return Draw("", style);
		}
		static bool Draw(string text, GUIStyle style) {
			string shown = text != "" ? text : style.name;
			drawn.Add(shown);
			return clicks.Remove(shown);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27, Space = 32 }

	public struct Touch {
		public TouchPhase phase;

		public Vector2 position;
	}

	public class Input {
		public static Touch[] touches = new Touch[0];

		public static List<KeyCode> held = new List<KeyCode>(), released = new List<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}
		public static bool GetKeyUp(KeyCode key) {
			return released.Contains(key);
		}
	}

	public class Time {
		/// <summary>
		/// In Unity deltaTime is read-only and set by the engine; here the player sets it each
		/// frame.
		/// </summary>
		public static float deltaTime, timeScale = 1;
	}

	public class Screen {
		/// <summary>
		/// Read-only in Unity; here the player sets them.
		/// </summary>
		public static int width, height;
	}

	/// <summary>LoadLevel only asks; the player loads the scene asked for when the frame ends.</summary>
	public class Application {
		public static string[] levels = new string[0];

		public static int loadedLevel, asked = -1;

		public static bool quitting;

		public static int levelCount { get { return levels.Length; } }

		public static void LoadLevel(int index) {
			asked = index;
		}
		public static void LoadLevel(string name) {
			asked = Array.IndexOf(levels, name);
		}
		public static void Quit() {
			quitting = true;
		}
	}
}
