/*
 * Forces this object's height to y = 34.58 every frame, so it moves only in x and z.
 */
using UnityEngine;

public class Toop : MonoBehaviour {

	void Update() {
		transform.position = new Vector3(transform.position.x, 34.58f, transform.position.z);
	}

}
