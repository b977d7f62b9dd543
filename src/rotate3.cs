/*
 * While this object is dragged, each frame turns rotate_GameObject about the world right axis by
 * minus the horizontal mouse axis divided by speed; the flag resets after each turn.
 */
using UnityEngine;

public class rotate3 : MonoBehaviour {

	public GameObject rotate_GameObject;
	private bool rotate_enable;
	public float speed = 3.5f;

	void OnMouseDown(){
	}

	void OnMouseDrag(){
		rotate_enable = true;
	}

	void Update () {
		if (rotate_enable == true) {
			if (Input.GetMouseButton (0)) {
				rotate_GameObject.transform.RotateAround (Vector3.right, -Input.GetAxis ("Mouse X") / speed);
				rotate_enable = false;
			}
		}
	}
}
