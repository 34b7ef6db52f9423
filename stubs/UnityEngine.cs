// A plain stand-in for the part of the Unity engine that the scripts call; it is not the engine.
// The scene is the list of live GameObjects. Whoever plays the engine sends the messages (Awake,
// Start, Update) with SendMessage and sets Screen and Input.touches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine {

	public class ExecuteInEditMode : Attribute { }

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask(int value) {
			return new LayerMask { value = value };
		}
	}

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Components are copied with MemberwiseClone, a shallow copy, so lists and other reference
		/// fields stay shared with the original. Unity copies serialized fields instead and also
		/// sends Awake to the clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.layer = original.layer;
			clone.tag = original.tag;
			clone.components.Clear();
			foreach (Component component in original.components) {
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			return clone;
		}

		/// <summary>
		/// Destroy takes effect at once here, where Unity waits until the end of the frame. A
		/// destroyed component also stays in its object's list and in FindObjectsOfType, where
		/// Unity removes it.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				GameObject.scene.Remove(gameObject);
				foreach (Component component in gameObject.components) {
					component.destroyed = true;
				}
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return GameObject.scene.SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public int layer;
		public string tag = "Untagged";
		public Transform transform;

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

		public void SendMessage(string methodName) {
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class MonoBehaviour : Component { }

	public static class Screen {
		public static int width = 640;
		public static int height = 960;
	}

	/// <summary>
	/// An orthographic camera: orthographicSize world units from the centre to the top edge.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get { return allCameras.FirstOrDefault(camera => camera.gameObject.tag == "MainCamera"); }
		}

		public static Camera[] allCameras {
			get { return FindObjectsOfType<Camera>(); }
		}

		public static int allCamerasCount {
			get { return allCameras.Length; }
		}

		private float unit {
			get { return 2 * orthographicSize / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 centre = transform.position;
			return new Vector3((point.x - centre.x) / unit + Screen.width / 2f, (point.y - centre.y) / unit + Screen.height / 2f, point.z - centre.z);
		}
	}

	public static class PlayerPrefs {
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		/// <summary>
		/// A missing key throws here, where Unity's PlayerPrefs returns the default. Nothing is
		/// kept across runs.
		/// </summary>
		public static int GetInt(string key) {
			return (int)values[key];
		}

		public static float GetFloat(string key) {
			return (float)values[key];
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Pause() {
			isPlaying = false;
		}

		public void Stop() {
			isPlaying = false;
		}

		/// <summary>
		/// The one-shot object stays in the scene with isPlaying left true, whereas Unity destroys
		/// it once the clip ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			GameObject gameObject = new GameObject("One shot audio");
			gameObject.transform.position = position;
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}
	}

	/// <summary>
	/// A box of the given size about its object's position.
	/// </summary>
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform;
		public Vector2 point;
	}

	public static class Physics2D {
		/// <summary>
		/// Serves the zero-length ray that a touch casts: the colliders on the mask's layers that
		/// hold the origin.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			// Direction and distance are ignored, and hits come in scene order, whereas Unity's
			// RaycastAll sorts them by distance.
			return Object.FindObjectsOfType<Collider2D>()
				.Where(collider => (layerMask & 1 << collider.gameObject.layer) != 0
					&& Math.Abs(origin.x - collider.transform.position.x) <= collider.size.x / 2
					&& Math.Abs(origin.y - collider.transform.position.y) <= collider.size.y / 2)
				.Select(collider => new RaycastHit2D { collider = collider, transform = collider.transform, point = origin })
				.ToArray();
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}
}
