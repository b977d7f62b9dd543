/*
 * Sits on each goal trigger (tagged "blue" or "red") and also runs the match flow: starting a
 * game, spawning the ball, scoring, declaring a winner, and the pause, about, exit and mute
 * controls. The score lives in PlayerPrefs and is read back before every increment, so all Goal
 * instances work from one shared count. A goal either ends the match with the winner panel and an
 * interstitial, or hides the ball and respawns it after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class Goal : MonoBehaviour {

	public GameObject Canvas_Menu;
	public GameObject Canvas_Winner;
	public GameObject exitDialog;
	public GameObject aboutDialog;

	public Text txt_Winner;
	public Text txt_Score;

	public int team_android;
	public int team_you;

	public GameObject bulletPrefab;

	public GameObject Start_Position;

	public GameObject Goal_Animation;

	public bool creating_ball;

	public AudioSource soot;
	public AudioSource tashvigh;
	public AudioSource ohh;

	private GameObject player1_1;
	private GameObject player1_2;
	private GameObject player1_3;
	private GameObject player2_1;
	private GameObject player2_2;
	private GameObject player2_3;

	private int musicoff;

	public Texture Music_Off_Texture, Music_On_Texture;

	public CanvasRenderer Music_Object;

	// Use this for initialization
	void Start () {
		// The stored score and mute flag are cleared on every scene load, so the first Mute_Audio
		// press always mutes.
		PlayerPrefs.SetInt("goals_you", 0);
		PlayerPrefs.SetInt("goals_android", 0);

		Canvas_Menu = GameObject.Find ("Canvas Menu");

		player1_1 = GameObject.Find ("player 1_1");
		player1_2 = GameObject.Find ("player 1_2");
		player1_3 = GameObject.Find ("player 1_3");
		player2_1 = GameObject.Find ("player 2_1");
		player2_2 = GameObject.Find ("player 2_2");
		player2_3 = GameObject.Find ("player 2_3");

		PlayerPrefs.SetInt ("musicoff", 0);
	}

	public void Start_Game(){
		Canvas_Winner.SetActive (false);
		Canvas_Menu.SetActive (false);

		txt_Score.text = "0 - 0";

		team_you = 0;
		team_android = 0;

		PlayerPrefs.SetInt("goals_you", team_you);
		PlayerPrefs.SetInt("goals_android", team_android);

		create_Ball ();
	}

	public void create_Ball(){
		soot.Play ();
		var ball = Instantiate(
			bulletPrefab,
			Start_Position.transform.position,
			Start_Position.transform.rotation);
		ball.SetActive (true);

		// "Harif" rods are recentred to x = 0 for each new ball; rods moved by the mouse keep
		// their place.
		if (player1_1.tag == "Harif")
		{
			player1_1.transform.position = new Vector3(0, player1_1.transform.position.y, player1_1.transform.position.z);
		}

		if (player1_2.tag == "Harif")
		{
			player1_2.transform.position = new Vector3 (0, player1_2.transform.position.y, player1_2.transform.position.z);
		}

		if (player1_3.tag == "Harif")
		{
			player1_3.transform.position = new Vector3 (0, player1_3.transform.position.y, player1_3.transform.position.z);
		}

		if (player2_1.tag == "Harif")
		{
			player2_1.transform.position = new Vector3 (0, player2_1.transform.position.y, player2_1.transform.position.z);
		}

		if (player2_2.tag == "Harif")
		{
			player2_2.transform.position = new Vector3 (0, player2_2.transform.position.y, player2_2.transform.position.z);
		}

		if (player2_3.tag == "Harif")
		{
			player2_3.transform.position = new Vector3 (0, player2_3.transform.position.y, player2_3.transform.position.z);
		}

	}

	IEnumerator wait_create_ball() {
		// WaitForSeconds runs on scaled time, so if a dialog has set timeScale to 0 the respawn
		// waits until play resumes.
		yield return new WaitForSeconds(3);
		create_Ball ();
		Goal_Animation.SetActive (false);
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Toop")
		{

			team_you = PlayerPrefs.GetInt("goals_you");
			team_android = PlayerPrefs.GetInt("goals_android");

			if ( tag == "blue" ){
				team_you++;

				// The "you" slot holds whichever name Menu last stored; the cheer plays when that
				// name is "Y o u", the groan otherwise.
				if (PlayerPrefs.GetString ("you").Equals ("Y o u")) {
					tashvigh.Play();
				} else {
					ohh.Play();
				}
			}
				

			if (tag == "red"){
				team_android++;

				if (PlayerPrefs.GetString ("android").Equals ("Y o u")) {
					tashvigh.Play();
				} else {
					ohh.Play();
				}
			}

			PlayerPrefs.SetInt("goals_you", team_you);
			PlayerPrefs.SetInt("goals_android", team_android);


			txt_Score.text = team_you + " - " + team_android;

			int total_score = PlayerPrefs.GetInt ("total_goals", 3);
			// total_goals defaults to 3 when Menu has stored none; "you" is tested first, e.g.
			// target 3 and score 3 - 2 names the "you" player.
			if (total_score <= team_you || total_score <= team_android )
			{
				string winner = null;

				if (total_score <= team_you) {
					winner = PlayerPrefs.GetString ("you") + "  W i n !";
				}
				else{
					winner = PlayerPrefs.GetString ("android") + "  W i n !";
				}

				Canvas_Winner.SetActive (true);
				txt_Winner.text = winner;

				Ads.Show_Ads ();

				Destroy (other.gameObject);

			}
			else
			{
				Goal_Animation.SetActive (true);

				// The respawn coroutine runs on this Goal, not on the ball, so destroying the ball
				// does not cancel it.
				other.gameObject.SetActive (false);
				StartCoroutine (wait_create_ball ());

				Destroy (other.gameObject);
			}

		}
	}

	public void  Exit_Dialog(){
		Hide_Dialog ();
		exitDialog.SetActive (true);
		Time.timeScale = 0;
	}

	public void Exit_Game(){
		Application.Quit();
	}

	/// <summary>
	/// Closes all four panels and resumes time; Exit_Dialog and Show_About_Dialog call this first
	/// so only their own panel stays open, then pause again.
	/// </summary>
	public void Hide_Dialog(){
		exitDialog.SetActive (false);
		aboutDialog.SetActive (false);
		Canvas_Menu.SetActive (false);
		Canvas_Winner.SetActive (false);

		Time.timeScale = 1;
	}

	public void Show_About_Dialog(){
		Hide_Dialog ();

		aboutDialog.SetActive (true);
		Time.timeScale = 0;
	}

	void FixedUpdate () {

		// FixedUpdate is not called while timeScale is 0, so Escape is only picked up during play.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 0;
			Exit_Dialog ();
		}

	}

	public void Mute_Audio (){

		musicoff = PlayerPrefs.GetInt("musicoff");

		// Toggles on the stored flag: pausing the AudioListener and zeroing its volume silences
		// all sound, and the button texture swaps to match.
		if (musicoff == 1) {
			Music_Object.SetTexture (Music_On_Texture);
			AudioListener.pause = false;
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("musicoff", 0);
		} else {
			Music_Object.SetTexture (Music_Off_Texture);
			AudioListener.pause = true;
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("musicoff", 1);
		}


	}

}
