/*
 * Moves and spins one rod. A mouse-controlled rod follows vertical cursor movement through world x
 * and z with y fixed at its press height, while horizontal mouse movement spins rotate_GameObject
 * with a decaying follow-through. A rod with harif set has its collider off so it cannot be
 * clicked, and it spins on its own whenever Ball_Zone sets rotate_enabled.
 */
using UnityEngine;

public class Drag : MonoBehaviour {

	public int Total_Player = 1;

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject rotate_GameObject;

	public float speed = 3.5f;

	public float currStrength = 2f;
	public float maxStrength = 3f;

	public float recoveryRate = 1f;
	public float increasevalue = 1f;

	public bool harif = false;
	public bool rotate_enabled = false;

	private AudioSource drag_sound;

	private Vector3 first;
	private Vector3 pos;
	public bool rtl = false;
	private bool anjle_enable;
	public bool mouse_up = false;
	public bool rotat_resume = false;
	private float GetAxis_value;

	private float Start_y_Position;
	private float rotate_value = 1f;

	// Use this for initialization
	void Start () {
		drag_sound = GameObject.Find ("Drag_Sound").GetComponent<AudioSource>();
	}

	void OnMouseDown(){

		if (tag != "Harif") {
			Start_y_Position = gameObject.transform.position.y;

			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// Only the mouse y replaces the stored screen point, so horizontal mouse movement
			// never translates the rod; the offset keeps the grab point from snapping to the
			// cursor.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, Input.mousePosition.y, screenPoint.z));

		}
	}

	void OnMouseDrag(){

		if (tag != "Harif") {
			anjle_enable = true;

			if (!drag_sound.isPlaying) {
				drag_sound.Play ();
			}

			Vector3 curScreenPoint = new Vector3(screenPoint.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

			// Same x limits as Ball_Zone: ±13, ±7 or ±5 for Total_Player 1, 2 or 3.
			if (Total_Player == 1)
			{
				if (curPosition.x > 13) {
					curPosition.x = 13;
				} else if (curPosition.x < -13) {
					curPosition.x = -13;
				}
			}

			if (Total_Player == 2)
			{
				if (curPosition.x > 7) {
					curPosition.x = 7;
				} else if (curPosition.x < -7) {
					curPosition.x = -7;
				}
			}

			if (Total_Player == 3)
			{
				if (curPosition.x > 5) {
					curPosition.x = 5;
				} else if (curPosition.x < -5) {
					curPosition.x = -5;
				}
			}

			transform.position = new Vector3(curPosition.x, Start_y_Position, curPosition.z);
		
		}
	}

	void Update ()
	{

		if (harif == true)
		{
			GetComponent<BoxCollider> ().enabled = false;

			if (rotate_enabled == true)
			{
				if (!drag_sound.isPlaying) {
					drag_sound.Play ();
				}

				// rotate_enabled stays true while the ball is in the zone, so this re-arms the
				// spin every frame without resetting rotate_value.
				rotat_resume = true;
			}

			if (rotat_resume == true)
			{
				// The spin decays: the first frame caps rotate_value from 1 to 0.2, then it drops
				// 0.001 per frame, so one spin lasts about 200 frames before rotate_value is reset
				// to 1.
				if (rotate_value > 0.001f)
				{
					if (rotate_value > 0.2f)
					{
						rotate_value = 0.2f;
					}
					
					rotate_value = rotate_value - 0.001f;

					if (rtl == true)
					{
						rotate_GameObject.transform.RotateAround (Vector3.left, rotate_value);
					}
					else
					{
						rotate_GameObject.transform.RotateAround (Vector3.right, rotate_value);
					}
				}
				else
				{
					rotat_resume = false;

					rotate_value = 1;
				}
			}

		}
		else
		{
			GetComponent<BoxCollider> ().enabled = true;
		}

		// anjle_enable is set by OnMouseDrag and consumed here once per drag event: the horizontal
		// mouse axis spins the rod directly and is stored as the starting momentum.
		if (anjle_enable == true) {
			if (Input.GetMouseButton (0)) {

				GetAxis_value = Input.GetAxis ("Mouse X");
				rotate_GameObject.transform.RotateAround (Vector3.right, -Input.GetAxis ("Mouse X") / speed);

				anjle_enable = false;

			}

			if (Input.GetMouseButton (0)) {
				mouse_up = true;
			} 

		}

		// GetAxis_value is clamped to ±0.3 and moved 0.002 toward zero each frame while spinning
		// the rod, so 0.3 fades out in about 150 frames; a stored value of exactly 0 matches
		// neither branch, so mouse_up stays set.
		if (mouse_up == true) {

			bool GetAxis_value_Big = GetAxis_value > 0f;
			bool GetAxis_value_small = GetAxis_value < 0f;

			if (GetAxis_value_Big)
			{
				if (GetAxis_value > 0.001f) {

					if (GetAxis_value > 0.3f) {
						GetAxis_value = 0.3f;
					}
					GetAxis_value = GetAxis_value - 0.002f;

					rotate_GameObject.transform.RotateAround (Vector3.left, GetAxis_value);
				} else {
					mouse_up = false;
				}
			}

			if (GetAxis_value_small)
			{
				if (GetAxis_value < -0.001f) {
					if (GetAxis_value < -0.3f) {
						GetAxis_value = -0.3f;
					}
					GetAxis_value = GetAxis_value + 0.002f;

					rotate_GameObject.transform.RotateAround (Vector3.left, GetAxis_value);
				}
				else {
					mouse_up = false;
				}
			}

		}

	}

}
