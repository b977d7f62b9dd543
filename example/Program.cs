// The start: a console host that does the engine's part. It builds the table scene in code, runs the
// frame loop and takes the player's input as typed commands, one a line (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every command that changes input or calls a script ends with PlayerLoop.Frame. That way its
/// effects, its Destroy calls and any pending scene load have settled before the next line is read.
/// </summary>
public class Program {

	/// <summary>
	/// The object named by the last press. Drag and release send their messages to it, and it stays
	/// set after a release, so a later drag reaches the same object.
	/// </summary>
	static GameObject pointer;

	static void Main () {
		// Start loads the scene and runs its first frame, so every script has had Start before
		// Read takes the first command.
		Start ();
		Read (Console.In);
	}

	public static void Start () {
		PlayerLoop.Begin (Build_Scene);
	}

	public static void Read (TextReader input) {
		string line;
		// Reading stops at the end of input, or once Application.Quit has set quitting; any lines
		// after a quitting command are never run.
		while (!Application.quitting && (line = input.ReadLine ()) != null) {
			// Splits the line into quoted phrases and runs of non-space, then strips the quotes.
			// For example, click "Blue Goal" Start_Game gives click, Blue Goal, Start_Game, and a
			// blank line gives no words.
			var words = Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (m => m.Value.Trim ('"')).ToArray ();
			try {
				Command (words);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("Cannot read: " + line);
			}
		}
	}

	// Any object in the scene, active or not.
	public static GameObject Named (string name) {
		// Reads PlayerLoop.objects directly, whereas GameObject.Find skips inactive objects. The
		// ball template is not in that list, so only placed balls are found.
		var found = PlayerLoop.objects.Find (o => o.name == name);
		if (found == null) {
			Console.WriteLine ("No object named " + name);
		}
		return found;
	}

	static void Command (string[] words) {
		// FirstOrDefault gives null for an empty word list, and case null treats that as a blank
		// line.
		switch (words.FirstOrDefault ()) {
		case null:
			return;
		case "click":
			Click (Named (words[1]), words[2], words.Skip (3).ToArray ());
			return;
		case "key":
			KeyCode key;
			if (Enum.TryParse (words[1], out key)) {
				// Frame resets keyDown to None when it ends, so the key reads as down for exactly
				// this one frame.
				Input.keyDown = key;
				PlayerLoop.Frame ();
			} else {
				Console.WriteLine ("Unknown key " + words[1]);
			}
			return;
		case "press":
			// An unknown name leaves pointer null, and Pointer then sends nothing, though the
			// frame still runs.
			pointer = Named (words[1]);
			Pointer ("OnMouseDown", true, words[2], words[3]);
			return;
		case "drag":
			Pointer ("OnMouseDrag", true, words[1], words[2]);
			return;
		case "release":
			Pointer ("OnMouseUp", false);
			return;
		case "enter":
		case "leave":
			Trigger (words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Named (words[1]), Named (words[2]));
			return;
		case "wait":
			// Seconds become whole 0.02 s frames, rounded: wait 0.18 runs 9 frames and wait 3 runs
			// 150. The count ignores Time.timeScale, so frames still run while paused and only
			// scaled waits stand still.
			for (int frames = (int)Math.Round (float.Parse (words[1]) / PlayerLoop.frameTime); frames > 0; frames--) {
				PlayerLoop.Frame ();
			}
			return;
		case "show":
			Show ();
			return;
		default:
			Console.WriteLine ("Unknown command " + words[0]);
			return;
		}
	}

	// A UI button: a whole number, or the name of a colour button whose Button is passed.
	static void Click (GameObject target, string method, string[] arg) {
		// Takes the first script on the object that has a public method of that name; a null
		// target also ends in "No method".
		var script = target == null ? null : target.GetComponents<MonoBehaviour> ().FirstOrDefault (s => s.GetType ().GetMethod (method) != null);
		if (script == null) {
			Console.WriteLine ("No method " + method);
			return;
		}
		int number;
		// An argument that parses as an int is passed as that int; any other is taken as an object
		// name and its Button is passed. So click Menu SetColor_1 Green calls SetColor_1 with the
		// Green object's Button.
		var args = arg.Select (a => int.TryParse (a, out number) ? number : (object)Named (a).GetComponent<Button> ()).ToArray ();
		script.GetType ().GetMethod (method).Invoke (script, args);
		PlayerLoop.Frame ();
	}

	// As in the engine, an object whose collider is off gets no pointer message.
	static void Pointer (string message, bool held, params string[] point) {
		// Release passes no point, so the pointer stays where the last press or drag put it.
		if (point.Length == 2) {
			Input.mousePosition = new Vector3 (float.Parse (point[0]), float.Parse (point[1]), 0);
		}
		// Set before the frame, so GetMouseButton(0) is true in press and drag frames and false
		// from the release frame on. Frame copies mousePosition to lastMousePosition only at its
		// end. Input.GetAxis("Mouse X") during this frame therefore sees this move: x going from
		// 400 to 410 gives 1.0.
		Input.mouseHeld = held;
		var collider = pointer == null ? null : pointer.GetComponent<Collider> ();
		if (collider != null && collider.enabled) {
			PlayerLoop.Send (pointer, message);
		}
		PlayerLoop.Frame ();
	}

	static void Trigger (string message, GameObject trigger, GameObject other) {
		if (trigger != null && other != null) {
			// Each side gets the other's Collider, as with the engine's trigger messages; it is
			// null if the other object has none.
			PlayerLoop.Send (trigger, message, other.GetComponent<Collider> ());
			PlayerLoop.Send (other, message, trigger.GetComponent<Collider> ());
			PlayerLoop.Frame ();
		}
	}

	static void Show () {
		foreach (var o in PlayerLoop.objects) {
			// One line per listed object, inactive ones included; the ball template is not listed.
			var line = o.name + ": active " + o.activeSelf + ", tag " + o.tag + ", at " + o.transform.position + ", turned " + o.transform.rotation.eulerAngles;
			Console.WriteLine (line + string.Concat (o.GetComponents<Component> ().Select (Describe)));
		}
		Console.WriteLine ("time scale " + Time.timeScale + ", listener paused " + AudioListener.pause + ", volume " + AudioListener.volume);
	}

	static string Describe (Component component) {
		// Patterns are tried in order. A BoxCollider falls into the Collider case, and a component
		// with no case, such as Transform, adds nothing.
		switch (component) {
		case Text text:
			return ", text '" + text.text + "' " + text.color;
		case Image image:
			return ", " + image.color;
		case AudioSource sound:
			return ", plays " + sound.plays;
		case Rigidbody body:
			return ", force " + body.addedForce;
		case CanvasRenderer music:
			return ", texture " + (music.texture == null ? "none" : music.texture.name);
		case Collider collider:
			return collider.enabled ? "" : ", collider off";
		case Drag drag:
			return ", harif " + drag.harif;
		case Menu menu:
			return ", materials " + menu.you_material.color + " " + menu.android_material.color;
		default:
			return "";
		}
	}

	/// <summary>
	/// The GameObject constructor adds the object to PlayerLoop.objects, so every made object is in
	/// the scene at once.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, float z = 0) {
		var made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, z);
		return made;
	}

	static Text Label (string name, string text) {
		var label = Make (name).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Ui (string name, float x, float y) {
		var made = Make (name);
		// Adding a RectTransform replaces the plain Transform, so the anchored position is the
		// object's transform.position.
		made.AddComponent<RectTransform> ().anchoredPosition3D = new Vector3 (x, y, 0);
		return made;
	}

	static void Colour_Button (string name, Color color, float x) {
		// All colour buttons sit at y -100, the row the colour markers start on, with x stepping
		// by 50: Blue 0, Red 50, Green 100, Yellow 150.
		var button = Ui (name, x, -100);
		button.AddComponent<Button> ();
		button.AddComponent<Image> ().color = color;
	}

	// The table scene. Art is blank: textures and materials are bare objects.
	static void Build_Scene () {
		// Load calls this on the first load and on each Load_Level 0, so every object and field
		// value is new each time, while PlayerPrefs carry over.
		Make ("Drag_Sound").AddComponent<AudioSource> ();
		Make ("Rotate_Sound").AddComponent<AudioSource> ();
		Make ("Canvas Menu");
		var canvas_Winner = Make ("Canvas Winner");
		var exitDialog = Make ("Exit Dialog");
		var aboutDialog = Make ("About Dialog");
		var goal_Animation = Make ("Goal Animation");

		var menu = Make ("Menu").AddComponent<Menu> ();
		menu.txt_you = Label ("You Label", "Y o u");
		menu.txt_you_inMenu = Label ("You Menu Label", "Y o u");
		menu.txt_android = Label ("Android Label", "A n d r o i d");
		menu.txt_android_inMenu = Label ("Android Menu Label", "A n d r o i d");
		menu.img_color_1 = Ui ("Colour Marker 1", 0, -100);
		menu.img_color_2 = Ui ("Colour Marker 2", 50, -100);
		menu.you_material = new Material { name = "You Material" };
		menu.android_material = new Material { name = "Android Material" };
		Colour_Button ("Blue", Color.blue, 0);
		Colour_Button ("Red", Color.red, 50);
		Colour_Button ("Green", new Color (0, 1, 0), 100);
		Colour_Button ("Yellow", new Color (1, 1, 0), 150);
		Make ("img_Total_tick");
		Make ("img_Total_tick2");

		// Three rods a side, their figures a separate object; the player 1_x rods stand at positive z.
		for (int side = 1; side <= 2; side++) {
			for (int n = 1; n <= 3; n++) {
				var name = "player " + side + "_" + n;
				// Side 1 rods stand at z 10, 20 and 30, and side 2 rods at -10, -20 and -30, all
				// at height 35.
				var rod = Make (name, 0, 35, (side == 1 ? 10 : -10) * n);
				rod.AddComponent<BoxCollider> ();
				var drag = rod.AddComponent<Drag> ();
				drag.Total_Player = n;
				// The figures object takes the rod's spot but is not attached to it, so moving one
				// does not move the other.
				drag.rotate_GameObject = Make (name + " figures", 0, 35, rod.transform.position.z);
				rod.AddComponent<Ball_Zone> ();
			}
		}

		// The ball prefab is an asset, not in the scene.
		var ball = new GameObject ("Ball") { tag = "Toop" };
		// The constructor has just listed the ball, and this removal keeps the template out of the
		// scene, Named and Show. Instantiate copies its inactive flag, tag and components into
		// each placed ball.
		PlayerLoop.objects.Remove (ball);
		ball.SetActive (false);
		ball.AddComponent<Collider> ();
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<Toop> ();
		ball.AddComponent<Zarbeh> ();

		var blue = Make ("Blue Goal", 0, 34, -45);
		blue.tag = "blue";
		blue.AddComponent<BoxCollider> ();
		var goal = blue.AddComponent<Goal> ();
		goal.Canvas_Winner = canvas_Winner;
		goal.exitDialog = exitDialog;
		goal.aboutDialog = aboutDialog;
		goal.txt_Winner = Label ("Winner Text", "");
		goal.txt_Score = Label ("Score", "0 - 0");
		goal.bulletPrefab = ball;
		goal.Start_Position = Make ("Start Point", 3, 36, 0);
		goal.Goal_Animation = goal_Animation;
		goal.soot = Make ("Whistle").AddComponent<AudioSource> ();
		goal.tashvigh = Make ("Cheer").AddComponent<AudioSource> ();
		goal.ohh = Make ("Groan").AddComponent<AudioSource> ();
		goal.Music_Off_Texture = new Texture { name = "Music_Off_Texture" };
		goal.Music_On_Texture = new Texture { name = "Music_On_Texture" };
		goal.Music_Object = Make ("Music Button").AddComponent<CanvasRenderer> ();
		// Instantiate copies each component with MemberwiseClone, so the red goal's Goal refers to
		// the same objects as the blue one: one score text, one set of dialogs, one music button.
		// The clone's tag is blue until the next lines rename and retag it.
		var red = UnityEngine.Object.Instantiate (blue, new Vector3 (0, 34, 45), new Quaternion ());
		red.name = "Red Goal";
		red.tag = "red";

		var foot = Make ("Foot", 3, 34.58f, -10);
		foot.tag = "Paaa";
		foot.AddComponent<Collider> ();
		var waiting = Make ("Waiting Screen");
		Make ("Ads").AddComponent<Ads> ().waiting_Obj = waiting;
		Make ("Push").AddComponent<OneSignalSetup> ();
		var rotator = Make ("Rotator");
		rotator.AddComponent<BoxCollider> ();
		rotator.AddComponent<rotate> ();
		var rotator3 = Make ("Rotator 3");
		rotator3.AddComponent<BoxCollider> ();
		// GameObject.Find sees only active objects; the figures object is still active here.
		rotator3.AddComponent<rotate3> ().rotate_GameObject = GameObject.Find ("player 2_1 figures");

		// The four panels start hidden, so Named still finds them but GameObject.Find does not.
		canvas_Winner.SetActive (false);
		exitDialog.SetActive (false);
		aboutDialog.SetActive (false);
		goal_Animation.SetActive (false);
	}
}
