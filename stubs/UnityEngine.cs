// Stand-in for the game engine's UnityEngine and UnityEngine.UI, not the engine: only what src/ and the
// host in example/ use, in the plainest working form. There is no rendering and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		// Clones a GameObject and each of its components, field values and all, into the scene.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var source = original as GameObject;
			var clone = new GameObject (source.name) { tag = source.tag, active = source.active };
			clone.components = source.components.Select (c => c.Clone (clone)).ToList ();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone as T;
		}

		// Takes the object out of the scene at the end of the frame.
		public static void Destroy (Object obj) {
			PlayerLoop.destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public Transform transform { get { return GetComponent<Transform> (); } }

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return GetComponents<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T> ().ToArray ();
		}

		// A RectTransform takes the place of the Transform, as in the engine.
		public T AddComponent<T> () where T : Component, new() {
			var component = new T ();
			if (component is Transform) {
				components.Remove (transform);
			}
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Only active objects are found.
		public static GameObject Find (string name) {
			return PlayerLoop.objects.Find (o => o.active && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone (GameObject owner) {
			var clone = (Component)MemberwiseClone ();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			return PlayerLoop.StartCoroutine (routine);
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float wait;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// The rotation is kept as Euler angles in degrees.
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		// src/ only turns about x.
		public Vector3 forward {
			get {
				double x = rotation.eulerAngles.x * Math.PI / 180;
				return new Vector3 (0, (float)-Math.Sin (x), (float)Math.Cos (x));
			}
		}

		public void Rotate (Vector3 eulers) {
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}

		// The old form: turns about the axis through the object's own position, the angle in radians.
		// Adding to the Euler angles is exact for the turns about x that src/ makes.
		public void RotateAround (Vector3 axis, float angle) {
			Rotate (axis * (float)(angle * 180 / Math.PI));
		}
	}

	public class RectTransform : Transform {
		public Vector3 anchoredPosition3D { get { return position; } set { position = value; } }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString () {
			return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color blue { get { return new Color (0, 0, 1); } }
		public static Color red { get { return new Color (1, 0, 0); } }

		public override string ToString () {
			return string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	// Forces are only added up, for the host to read.
	public class Rigidbody : Component {
		public Vector3 addedForce;

		public void AddForce (Vector3 force) {
			addedForce = addedForce + force;
		}
	}

	// No clip is loaded: each sound lasts a second of frames, paused or not.
	public class AudioSource : Component {
		public int plays;
		float end;

		public bool isPlaying { get { return PlayerLoop.time < end; } }

		public void Play () {
			plays++;
			end = PlayerLoop.time + 1;
		}
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}

	// A fixed top-down camera, 10 pixels a unit: screen x runs along world z, screen y along world x, and
	// the depth is the height below the camera.
	public class Camera {
		public static Camera main = new Camera ();

		public Vector3 WorldToScreenPoint (Vector3 position) {
			return new Vector3 (400 + 10 * position.z, 300 + 10 * position.x, 100 - position.y);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 ((position.y - 300) / 10, 100 - position.z, (position.x - 400) / 10);
		}
	}

	public enum KeyCode { None, Escape }

	// The pointer and keys as the host sets them.
	public static class Input {
		public static Vector3 mousePosition, lastMousePosition;
		public static bool mouseHeld;
		public static KeyCode keyDown;

		// The pointer's x movement over the last frame, 0.1 a pixel.
		public static float GetAxis (string axisName) {
			return axisName == "Mouse X" ? (mousePosition.x - lastMousePosition.x) * 0.1f : 0;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		internal static Dictionary<string, string> strings = new Dictionary<string, string> ();

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return ints.GetValueOrDefault (key, defaultValue);
		}

		public static void SetString (string key, string value) {
			strings[key] = value;
		}

		public static string GetString (string key) {
			return strings.GetValueOrDefault (key, "");
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Application {
		public static bool quitting;

		public static void Quit () {
			quitting = true;
		}

		// The build holds one scene, index 0.
		public static void LoadLevel (int index) {
			if (index == 0) {
				PlayerLoop.loadPending = true;
			} else {
				Debug.Log ("Scene " + index + " is not in the build");
			}
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("Opening " + url);
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Color color;

		// _Color, the main colour, is the only one src/ sets.
		public void SetColor (string name, Color value) {
			color = value;
		}
	}

	public class CanvasRenderer : Component {
		public Texture texture;

		public void SetTexture (Texture texture) {
			this.texture = texture;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
		public Color color = new Color (1, 1, 1);
	}

	public class Image : Component {
		public Color color;
	}

	public class Button : Component {
	}
}

// Imported by src/ but not called.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer {
	}
}
