/*
 * Pre-match setup screen that picks which side is computer-driven, the team colours and the goal
 * target, and hands these to the game through PlayerPrefs, tags and Drag.harif. Start always
 * restores the default, with the player-1 rods computer-driven and the "you"/"android" names
 * reset; Goal reads those names for its cheers and winner text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	public Text txt_you;
	public Text txt_android;

	public Text txt_you_inMenu;
	public Text txt_android_inMenu;

	public GameObject img_color_1;
	public GameObject img_color_2;

	public Material you_material;
	public Material android_material;

	private GameObject img_Tick;
	private GameObject img_Tick2;

	public bool ltr_rtl = true;

	private GameObject player1_1;
	private GameObject player1_2;
	private GameObject player1_3;
	private GameObject player2_1;
	private GameObject player2_2;
	private GameObject player2_3;

	// Use this for initialization
	void Start () {
		player1_1 = GameObject.Find ("player 1_1");
		player1_2 = GameObject.Find ("player 1_2");
		player1_3 = GameObject.Find ("player 1_3");
		player2_1 = GameObject.Find ("player 2_1");
		player2_2 = GameObject.Find ("player 2_2");
		player2_3 = GameObject.Find ("player 2_3");

		img_Tick = GameObject.Find ("img_Total_tick");
		img_Tick2 = GameObject.Find ("img_Total_tick2");

		// The default colours blue and red are reapplied on every start, replacing any earlier
		// pick.
		you_material.SetColor ("_Color", Color.blue);
		android_material.SetColor ("_Color", Color.red);

		// Any stored target other than 3 shows the second tick; Set_Total_Goals uses the same
		// rule.
		if (PlayerPrefs.GetInt ("total_goals", 3) == 3)
		{
			img_Tick.SetActive (true);
			img_Tick2.SetActive (false);
		}
		else
		{
			img_Tick.SetActive (false);
			img_Tick2.SetActive (true);
		}

		// Tags and harif must change together: Ball_Zone moves only "Harif"-tagged rods and Goal
		// recentres them, while Drag uses harif to disable the collider.
		player1_1.tag = "Harif";
		player1_2.tag = "Harif";
		player1_3.tag = "Harif";
		player2_1.tag = "Untagged";
		player2_2.tag = "Untagged";
		player2_3.tag = "Untagged";

		player1_1.GetComponent<Drag> ().harif = true;
		player1_2.GetComponent<Drag> ().harif = true;
		player1_3.GetComponent<Drag> ().harif = true;
		player2_1.GetComponent<Drag> ().harif = false;
		player2_2.GetComponent<Drag> ().harif = false;
		player2_3.GetComponent<Drag> ().harif = false;

		PlayerPrefs.SetString ("you", "Y o u");
		PlayerPrefs.SetString ("android", "A n d r o i d");
	}

	public void SetColor_1 (Button btn_Color)
	{
		// The colour is read from the clicked button's own Image, so each colour button passes
		// itself; the img_color_1 marker is then moved onto that button.
		Color btnColor = btn_Color.GetComponent<Image> ().color;

		you_material.SetColor ("_Color", btnColor);

		txt_you.color = btnColor;
		txt_you_inMenu.color = btnColor;

		img_color_1.GetComponent<RectTransform>().anchoredPosition3D = btn_Color.GetComponent<RectTransform>().anchoredPosition3D;
	}

	public void SetColor_2 (Button btn_Color)
	{
		Color btnColor = btn_Color.GetComponent<Image> ().color;

		android_material.SetColor ("_Color", btnColor);

		txt_android.color = btnColor;
		txt_android_inMenu.color = btnColor;

		img_color_2.GetComponent<RectTransform>().anchoredPosition3D = btn_Color.GetComponent<RectTransform>().anchoredPosition3D;
	}

	public void Set_Total_Goals (int value) {
		PlayerPrefs.SetInt("total_goals", value);

		if (value == 3)
		{
			img_Tick.SetActive (true);
			img_Tick2.SetActive (false);
		}
		else
		{
			img_Tick.SetActive (false);
			img_Tick2.SetActive (true);
		}
	}

	/// <summary>
	/// Application.LoadLevel loads a scene by its build index.
	/// </summary>
	public void Load_Level(int value) {
		Application.LoadLevel (value);
	}

	/// <summary>
	/// Swaps which side is computer-driven by flipping the tags, the harif flags and the shown
	/// names together. Both names are stored at the end, so Goal's score slots keep their new
	/// owners.
	/// </summary>
	public void Change_User() {

		if (ltr_rtl) {

			ltr_rtl = false;

			txt_you.text = "A n d r o i d";
			txt_you_inMenu.text = "A n d r o i d";

			txt_android.text = "Y o u";
			txt_android_inMenu.text = "Y o u";

			PlayerPrefs.SetInt ("ltr_rtl", 1);

			player1_1.tag = "Untagged";
			player1_2.tag = "Untagged";
			player1_3.tag = "Untagged";
			player2_1.tag = "Harif";
			player2_2.tag = "Harif";
			player2_3.tag = "Harif";

			player1_1.GetComponent<Drag> ().harif = false;
			player1_2.GetComponent<Drag> ().harif = false;
			player1_3.GetComponent<Drag> ().harif = false;
			player2_1.GetComponent<Drag> ().harif = true;
			player2_2.GetComponent<Drag> ().harif = true;
			player2_3.GetComponent<Drag> ().harif = true;

		} else {

			ltr_rtl = true;

			txt_you.text = "Y o u";
			txt_you_inMenu.text = "Y o u";

			txt_android.text = "A n d r o i d";
			txt_android_inMenu.text = "A n d r o i d";

			PlayerPrefs.SetInt ("ltr_rtl", 0);

			player1_1.tag = "Harif";
			player1_2.tag = "Harif";
			player1_3.tag = "Harif";
			player2_1.tag = "Untagged";
			player2_2.tag = "Untagged";
			player2_3.tag = "Untagged";

			player1_1.GetComponent<Drag> ().harif = true;
			player1_2.GetComponent<Drag> ().harif = true;
			player1_3.GetComponent<Drag> ().harif = true;
			player2_1.GetComponent<Drag> ().harif = false;
			player2_2.GetComponent<Drag> ().harif = false;
			player2_3.GetComponent<Drag> ().harif = false;
		}


		PlayerPrefs.SetString("you", txt_you.text);
		PlayerPrefs.SetString("android", txt_android.text);
	}

	public void OpenSite()
	{
		Application.OpenURL("http://site.example/");
	}
}
