/*
 * Drives the game through Program just as typed input would, one xUnit test per scenario. The
 * constructor sends Console output to a StringWriter and calls Program.Start, which resets
 * PlayerPrefs, the time scale, the audio listener and the quit flag, then rebuilds the scene, so
 * each test begins from a fresh run. Run hands its commands to Program.Read and returns everything
 * printed since the constructor, not only that call's output. All of this state is static, which
 * is why the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test is one run of the start in example/: its scene, its frame loop and its typed commands.
public class GameTests {

	StringWriter output = new StringWriter ();

	public GameTests () {
		// Redirected before Start, so whatever the first frame prints, such as the startup
		// interstitial, is captured.
		Console.SetOut (output);
		Program.Start ();
	}

	string Run (params string[] commands) {
		// Commands are joined one a line, so a quoted name with spaces stays within its own
		// command.
		Program.Read (new StringReader (string.Join ("\n", commands)));
		return output.ToString ();
	}

	static GameObject Named (string name) {
		return Program.Named (name);
	}

	static T Get<T> (string name) where T : Component {
		return Named (name).GetComponent<T> ();
	}

	static int Plays (string name) {
		return Get<AudioSource> (name).plays;
	}

	static int Balls () {
		// Counts placed balls, active or not; a destroyed ball leaves the list only when its frame
		// ends.
		return PlayerLoop.objects.Count (o => o.name == "Ball");
	}

	static float Turned (string name) {
		return Named (name).transform.rotation.eulerAngles.x;
	}

	[Fact]
	public void Menu_sets_colours_goal_limit_sides_and_opens_the_site () {
		var menu = Get<Menu> ("Menu");
		Assert.Equal (Color.blue, menu.you_material.color);
		Assert.Equal (Color.red, menu.android_material.color);
		// Before any command the scene has run one frame, so these are the values its scripts set
		// during that first frame.
		Assert.True (Named ("img_Total_tick").activeSelf);
		Assert.Equal ("A n d r o i d", PlayerPrefs.GetString ("android"));

		// Green is passed as its Button and 5 as an int; each click is followed by one frame.
		var printed = Run ("click Menu SetColor_1 Green", "click Menu Set_Total_Goals 5", "click Menu Change_User", "click Menu OpenSite");
		Assert.Equal (new Color (0, 1, 0), menu.you_material.color);
		Assert.Equal (new Color (0, 1, 0), menu.txt_you_inMenu.color);
		// Expects the first colour marker moved onto the Green button at (100, -100).
		Assert.Equal (Named ("Green").transform.position, menu.img_color_1.transform.position);
		Assert.Equal (5, PlayerPrefs.GetInt ("total_goals"));
		Assert.False (Named ("img_Total_tick").activeSelf);
		Assert.True (Named ("img_Total_tick2").activeSelf);
		Assert.Equal ("A n d r o i d", PlayerPrefs.GetString ("you"));
		Assert.Equal ("Harif", Named ("player 2_3").tag);
		Assert.True (Get<Drag> ("player 2_1").harif);
		// printed is all output since the constructor.
		Assert.Contains ("Opening http://site.example/", printed);
	}

	[Fact]
	public void Change_User_twice_gives_the_player_the_player_2_rods_again () {
		Run ("click Menu Change_User", "click Menu Change_User");
		Assert.Equal ("Y o u", PlayerPrefs.GetString ("you"));
		Assert.Equal ("Harif", Named ("player 1_2").tag);
		Assert.False (Get<Drag> ("player 2_2").harif);
		Assert.True (Get<Drag> ("player 1_2").harif);
	}

	[Fact]
	public void Loading_the_scene_resets_colours_and_sides_but_keeps_the_stored_goal_limit () {
		// Load_Level 0 marks a load that the click's frame carries out, rebuilding the scene.
		// PlayerPrefs are not cleared by a load, so the stored limit of 5 survives while colours
		// and sides start over.
		Run ("click Menu SetColor_2 Yellow", "click Menu Set_Total_Goals 5", "click Menu Change_User", "click Menu Load_Level 0");
		Assert.Equal (Color.red, Get<Menu> ("Menu").android_material.color);
		Assert.Equal ("Harif", Named ("player 1_1").tag);
		Assert.Equal ("Y o u", PlayerPrefs.GetString ("you"));
		Assert.True (Named ("img_Total_tick2").activeSelf);
		Assert.False (Named ("img_Total_tick").activeSelf);
	}

	[Fact]
	public void Loading_a_scene_not_in_the_build_changes_nothing () {
		// Load_Level 1 only logs through Debug.Log and sets no pending load.
		var printed = Run ("click \"Blue Goal\" Start_Game", "click Menu Load_Level 1");
		Assert.Contains ("Scene 1 is not in the build", printed);
		Assert.False (Named ("Canvas Menu").activeSelf);
		Assert.Equal (1, Balls ());
	}

	[Fact]
	public void A_match_counts_goals_at_both_ends_and_ends_at_the_limit () {
		Run ("click \"Blue Goal\" Start_Game");
		Assert.False (Named ("Canvas Menu").activeSelf);
		Assert.Equal ("0 - 0", Get<Text> ("Score").text);
		Assert.Equal (1, Plays ("Whistle"));
		Assert.Equal (new Vector3 (3, 34.58f, 0), Named ("Ball").transform.position);

		// Sends OnTriggerEnter to the goal and the ball, each with the other's Collider, then runs
		// one frame.
		Run ("enter \"Blue Goal\" Ball");
		Assert.Equal ("1 - 0", Get<Text> ("Score").text);
		Assert.Equal (1, Plays ("Cheer"));
		Assert.True (Named ("Goal Animation").activeSelf);
		// Null whether the ball was destroyed or only switched off, since GameObject.Find skips
		// inactive objects.
		Assert.Null (GameObject.Find ("Ball"));
		// 2.9 s is 145 frames and 0.1 s is five more, so the new ball is expected between 146 and
		// 151 frames after the goal, counting the enter frame.
		Run ("wait 2.9");
		Assert.Equal (0, Balls ());
		Run ("wait 0.1");
		Assert.Equal (1, Balls ());
		Assert.False (Named ("Goal Animation").activeSelf);

		// Each goal is followed by 150 frames, enough for the next ball by the timing checked
		// above.
		var printed = Run ("enter \"Red Goal\" Ball", "wait 3", "enter \"Red Goal\" Ball", "wait 3", "enter \"Red Goal\" Ball", "wait 3");
		Assert.Equal ("1 - 3", Get<Text> ("Score").text);
		Assert.Equal (3, Plays ("Groan"));
		Assert.True (Named ("Canvas Winner").activeSelf);
		Assert.Equal ("A n d r o i d  W i n !", Get<Text> ("Winner Text").text);
		// Counts across all output since the constructor, so the interstitial shown at startup is
		// one of the two.
		Assert.Equal (2, printed.Split ("Interstitial shown").Length - 1);
		Assert.Equal (0, Balls ());
	}

	[Fact]
	public void After_Change_User_the_blue_goal_names_the_android_side_and_groans () {
		// A limit of 1 makes this single goal end the match.
		Run ("click Menu Set_Total_Goals 1", "click Menu Change_User", "click \"Blue Goal\" Start_Game", "enter \"Blue Goal\" Ball");
		Assert.Equal ("A n d r o i d  W i n !", Get<Text> ("Winner Text").text);
		Assert.Equal (1, Plays ("Groan"));
		Assert.Equal (0, Plays ("Cheer"));
	}

	[Fact]
	public void The_new_ball_waits_while_the_game_is_paused () {
		// Exit_Dialog sets the time scale to 0, and Frame takes frameTime times the scale off each
		// coroutine's wait, so the 250 frames of wait 5 leave a scaled wait unchanged.
		Run ("click \"Blue Goal\" Start_Game", "enter \"Blue Goal\" Ball", "click \"Blue Goal\" Exit_Dialog", "wait 5");
		Assert.Equal (0, Balls ());
		Run ("click \"Blue Goal\" Hide_Dialog", "wait 3");
		Assert.Equal (1, Balls ());
	}

	[Fact]
	public void Dialogs_pause_and_hiding_them_resumes () {
		Run ("click \"Red Goal\" Exit_Dialog");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Named ("Exit Dialog").activeSelf);
		Run ("click \"Red Goal\" Show_About_Dialog");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Named ("About Dialog").activeSelf);
		Assert.False (Named ("Exit Dialog").activeSelf);
		Run ("click \"Red Goal\" Hide_Dialog");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Named ("About Dialog").activeSelf);
		Assert.False (Named ("Canvas Menu").activeSelf);
		// Escape counts as down for this one frame only.
		Run ("key Escape");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Named ("Exit Dialog").activeSelf);

		// Exit_Game sets Application.quitting, and Read checks it before each line, so show never
		// runs.
		var printed = Run ("click \"Red Goal\" Exit_Game", "show");
		Assert.True (Application.quitting);
		Assert.DoesNotContain ("time scale", printed);
	}

	[Fact]
	public void The_sound_button_mutes_then_unmutes () {
		// Both goals share one Music_Object through the shallow clone, and the mute state lives in
		// static AudioListener fields, so a click on either goal toggles the same state.
		Run ("click \"Blue Goal\" Mute_Audio");
		Assert.True (AudioListener.pause);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("Music_Off_Texture", Get<CanvasRenderer> ("Music Button").texture.name);
		Run ("click \"Red Goal\" Mute_Audio");
		Assert.False (AudioListener.pause);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("Music_On_Texture", Get<CanvasRenderer> ("Music Button").texture.name);
	}

	[Fact]
	public void Dragging_a_player_rod_slides_it_and_spins_its_figures () {
		// ScreenToWorldPoint maps screen y 320 to world x (320 - 300) / 10 = 2. The 10-pixel x
		// move gives a Mouse X axis of 1.0 in the drag frame, and the rod's z stays -10.
		Run ("press \"player 2_1\" 400 300", "drag 410 320");
		var rod = Named ("player 2_1").transform.position;
		Assert.Equal (2, rod.x, 3);
		Assert.Equal (35, rod.y);
		Assert.Equal (-10, rod.z, 3);
		Assert.Equal (1, Plays ("Drag_Sound"));
		var turned = Turned ("player 2_1 figures");
		Assert.NotEqual (0, turned);
		// Five frames after release, the figures are expected to have kept turning.
		Run ("release", "wait 0.1");
		Assert.NotEqual (turned, Turned ("player 2_1 figures"));
	}

	[Theory]
	[InlineData ("430")]
	[InlineData ("399")]
	public void The_spin_after_a_drag_coasts_to_a_stop (string x) {
		// Drags of +30 and -1 pixels give an axis of 3.0 and -0.1. After 300 frames the figures
		// are expected to be still, and the next 50 frames check it.
		Run ("press \"player 2_1\" 400 300", "drag " + x + " 300", "release", "wait 6");
		var turned = Turned ("player 2_1 figures");
		Run ("wait 1");
		Assert.Equal (turned, Turned ("player 2_1 figures"));
	}

	[Fact]
	public void A_dragged_rod_stops_at_the_limit_for_its_figures () {
		// Screen y 600 and 0 map to world x 30 and -30, past any limit, so each rod ends at its
		// own limit.
		Run ("press \"player 2_1\" 400 300", "drag 400 600", "release", "press \"player 2_2\" 400 300", "drag 400 0", "release", "press \"player 2_3\" 400 300", "drag 400 600");
		Assert.Equal (13, Named ("player 2_1").transform.position.x);
		Assert.Equal (-7, Named ("player 2_2").transform.position.x);
		Assert.Equal (5, Named ("player 2_3").transform.position.x);
	}

	[Fact]
	public void A_computer_rod_cannot_be_grabbed () {
		// With the rod's collider expected off, Pointer sends no message, so the rod stays put and
		// no drag sound plays.
		Run ("press \"player 1_1\" 400 300", "drag 430 350");
		Assert.False (Get<BoxCollider> ("player 1_1").enabled);
		Assert.Equal (0, Named ("player 1_1").transform.position.x);
		Assert.Equal (0, Plays ("Drag_Sound"));
	}

	[Fact]
	public void A_computer_rod_follows_the_ball_in_its_zone_until_it_leaves () {
		// 0.18 s is 9 frames. The ball was placed at x 3, which the rod is expected to approach.
		Run ("click \"Blue Goal\" Start_Game", "enter \"player 1_1\" Ball", "wait 0.18");
		Assert.Equal (2, Named ("player 1_1").transform.position.x, 3);
		Assert.NotEqual (0, Turned ("player 1_1 figures"));
		Run ("wait 1");
		Assert.Equal (3, Named ("player 1_1").transform.position.x, 0.21);
		var x = Named ("player 1_1").transform.position.x;
		// Leave sends OnTriggerExit to both; over 50 frames the rod is expected to stay within
		// 0.21 of where it was.
		Run ("leave \"player 1_1\" Ball", "wait 1");
		Assert.Equal (x, Named ("player 1_1").transform.position.x, 0.21);
	}

	[Fact]
	public void The_ball_keeps_its_height_and_a_foot_kicks_it_forward () {
		// Ball is the trigger and Foot the other, so the Ball's scripts receive the Foot's
		// Collider, whose object is tagged Paaa.
		Run ("click \"Blue Goal\" Start_Game", "enter Ball Foot");
		Assert.Equal (34.58f, Named ("Ball").transform.position.y);
		Assert.Equal (11500, Get<Rigidbody> ("Ball").addedForce.z);
		Assert.Equal (0, Get<Rigidbody> ("Ball").addedForce.x);
	}

	[Fact]
	public void Pointer_turning_follows_the_pointer_while_held () {
		// The 10-pixel x move gives a Mouse X axis of 1.0; the expected turn is -6 degrees.
		Run ("press Rotator 100 100", "drag 110 105");
		Assert.Equal (-6, Turned ("Rotator"), 3);
		Assert.True (Plays ("Rotate_Sound") > 0);
		// After release, mouseHeld is false, so the drag to 200 200 is expected to leave the angle
		// as it was.
		Run ("release", "drag 200 200");
		Assert.Equal (-6, Turned ("Rotator"), 3);

		Run ("press \"Rotator 3\" 0 0", "drag 35 0");
		// A 35-pixel move gives an axis of 3.5. The expected turn is minus one radian written in
		// degrees, because RotateAround takes radians and Rotate adds degrees.
		Assert.Equal (-180 / Math.PI, Turned ("player 2_1 figures"), 3);
	}

	[Fact]
	public void An_interstitial_shows_at_start_and_push_is_set_up () {
		// With no commands, this returns just what the constructor's Program.Start printed.
		var printed = Run ();
		Assert.Contains ("Interstitial shown", printed);
		Assert.False (Named ("Waiting Screen").activeSelf);
		Assert.Contains ("Push set up for YOUR_ONESIGNAL_APP_ID, opened notifications to HandleNotificationOpened", printed);
	}

	[Fact]
	public void Without_an_ad_the_waiting_screen_closes_after_ten_seconds () {
		// unfilled is static and Program.Start does not reset it, so the finally block clears it
		// for later tests.
		InterstitialAd.unfilled = true;
		try {
			output.GetStringBuilder ().Clear ();
			// The constructor's scene was loaded with ads filled, so the scene is built again with
			// unfilled in effect.
			Program.Start ();
			// 9.9 s is 495 frames and 0.1 s is five more: 500 frames, ten seconds of scaled time.
			Run ("wait 9.9");
			Assert.True (Named ("Waiting Screen").activeSelf);
			var printed = Run ("wait 0.1");
			Assert.False (Named ("Waiting Screen").activeSelf);
			Assert.DoesNotContain ("Interstitial shown", printed);
		} finally {
			InterstitialAd.unfilled = false;
		}
	}
}
