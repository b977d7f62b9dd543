/*
 * Whenever a "Paaa"-tagged collider enters this trigger, the object's Rigidbody is pushed along
 * its own forward direction with force speed.
 */
using UnityEngine;

public class Zarbeh : MonoBehaviour {

	public float speed = 11500;

	void OnTriggerEnter (Collider other){
		if (other.tag == "Paaa")
		{
			 gameObject.GetComponent<Rigidbody> ().AddForce (transform.forward * speed);
		}
	}

}
