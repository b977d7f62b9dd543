// Stand-in for the game engine's player loop, not the engine: it holds the scene's objects and runs one
// frame of 0.02 s at a time. The host in example/ builds the scene and sends the input messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class PlayerLoop {
		public const float frameTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> destroyed = new List<GameObject> ();
		internal static bool loadPending;
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static Action buildScene;
		static float fixedTime;
		internal static float time;

		// A run starts from a fresh engine, then loads the scene.
		public static void Begin (Action build) {
			PlayerPrefs.ints.Clear ();
			PlayerPrefs.strings.Clear ();
			Time.timeScale = 1;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Input.mouseHeld = false;
			Application.quitting = false;
			buildScene = build;
			Load ();
		}

		// Empties the scene and builds it afresh; its scripts start in the first frame.
		static void Load () {
			objects.Clear ();
			destroyed.Clear ();
			coroutines.Clear ();
			loadPending = false;
			buildScene ();
			Frame ();
		}

		// Start before a script's first frame, FixedUpdate once per 0.02 s of scaled time, Update, the
		// coroutines whose wait has passed, then Destroy and a pending load.
		public static void Frame () {
			foreach (var behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				Send (behaviour, "Start");
			}
			for (fixedTime += frameTime * Time.timeScale; fixedTime >= frameTime; fixedTime -= frameTime) {
				foreach (var behaviour in Behaviours ()) {
					Send (behaviour, "FixedUpdate");
				}
			}
			foreach (var behaviour in Behaviours ()) {
				Send (behaviour, "Update");
			}
			foreach (var coroutine in coroutines.ToArray ()) {
				coroutine.wait -= frameTime * Time.timeScale;
				if (coroutine.wait <= 0.0001f) {
					Step (coroutine);
				}
			}
			objects.RemoveAll (destroyed.Contains);
			destroyed.Clear ();
			time += frameTime;
			Input.lastMousePosition = Input.mousePosition;
			Input.keyDown = KeyCode.None;
			if (loadPending) {
				Load ();
			}
		}

		// Calls the method of that name, of any access, on each script of the object.
		public static void Send (GameObject target, string message, params object[] args) {
			foreach (var behaviour in target.GetComponents<MonoBehaviour> ()) {
				Send (behaviour, message, args);
			}
		}

		static void Send (MonoBehaviour behaviour, string message, params object[] args) {
			var method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (behaviour, args);
			}
		}

		// The scripts of the active objects, listed first so that they may add or remove objects.
		static List<MonoBehaviour> Behaviours () {
			return objects.Where (o => o.active).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
		}

		internal static Coroutine StartCoroutine (IEnumerator routine) {
			var coroutine = new Coroutine { routine = routine };
			Step (coroutine);
			return coroutine;
		}

		// Runs to the next yield: a WaitForSeconds waits that long in scaled time, any other yield a frame.
		static void Step (Coroutine coroutine) {
			coroutines.Remove (coroutine);
			if (coroutine.routine.MoveNext ()) {
				var wait = coroutine.routine.Current as WaitForSeconds;
				coroutine.wait = wait == null ? 0 : wait.seconds;
				coroutines.Add (coroutine);
			}
		}
	}
}
