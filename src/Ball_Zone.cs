/*
 * Drives a computer-controlled rod. When a "Toop"-tagged collider enters this trigger, its x is
 * captured, the sibling Drag gets currStrength restored to its start value and increasevalue set
 * to 1, and Drag's spin is switched on. While the collider stays inside, FixedUpdate steps the rod
 * 0.2 along x toward that captured x each step, and leaving the trigger stops both movement and
 * spin.
 */
using UnityEngine;

public class Ball_Zone : MonoBehaviour {

	private bool isenable = false;

	private float rod_x = 3f;
	private float target_x = 4f;

	private float recoveryRate = 2f;
	private float increasevalue = 1f;

	public float currStrength_backup = 1f;

	private int Total_Player = 1;

	// Use this for initialization
	void Start () {
		currStrength_backup = gameObject.GetComponent<Drag> ().currStrength;
		Total_Player = gameObject.GetComponent<Drag> ().Total_Player;

		Debug.Log ("Total_Player: " + Total_Player);
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Toop")
		{
			other.tag = "Untagged";
			rod_x = transform.position.x;

			// The target is sampled once on entry and is not followed afterwards.
			target_x = other.transform.position.x;

			increasevalue = 1;
			gameObject.GetComponent<Drag> ().increasevalue = 1f;
			gameObject.GetComponent<Drag> ().currStrength = currStrength_backup;


			gameObject.GetComponent<Drag> ().rotate_enabled = true;

			isenable = true;

			other.tag = "Toop";
		}
	}

	void OnTriggerExit (Collider other){
		if (other.tag == "Toop")
		{
			isenable = false;

			gameObject.GetComponent<Drag> ().rotate_enabled = false;
		}
	}

	void FixedUpdate() {

		if (tag == "Harif" && isenable == true) {

			// Reaching the target does not stop the rod: at or past target_x it steps back, so it
			// jitters around it, e.g. target 4 gives 3.8 → 4.0 → 3.8.
			if (transform.position.x < target_x) {

				rod_x = rod_x + 0.2f;

			} else {

				rod_x = rod_x - 0.2f;
			}


			// Same limits as Drag's drag clamp: ±13, ±7 or ±5 for Total_Player 1, 2 or 3; any
			// other value leaves x unclamped.
			if (Total_Player == 1)
			{
				if (rod_x > 13) {
						rod_x = 13;
				} else if (rod_x < -13) {
					rod_x = -13;
				}
			}

			if (Total_Player == 2)
			{
				if (rod_x > 7) {
						rod_x = 7;
				} else if (rod_x < -7) {
					rod_x = -7;
				}
			}

			if (Total_Player == 3)
			{
				if (rod_x > 5) {
						rod_x = 5;
				} else if (rod_x < -5) {
					rod_x = -5;
				}
			}
		

			transform.position = new Vector3(rod_x, transform.position.y, transform.position.z);
		
		}


	}
}
