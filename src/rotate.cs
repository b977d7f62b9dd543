/*
 * Spins the clicked object about its local x axis while the mouse button is held, looping a sound.
 * Each frame the angle is -(dx + dy) × 0.4 of the cursor's movement since the previous frame, e.g.
 * 10 pixels right and 5 up gives -6 degrees.
 */
using UnityEngine;


public class rotate : MonoBehaviour {


	private float _sensitivity;
	private Vector3 _mouseReference;
	private Vector3 _mouseOffset;
	private Vector3 _rotation;
	private bool _isRotating;

	private AudioSource rotate_sound;

	void Start () {
		rotate_sound = GameObject.Find ("Rotate_Sound").GetComponent<AudioSource>();
		_sensitivity = 0.4f;
		_rotation = Vector3.zero;
	}

	void Update()
	{
		if(_isRotating)
		{
			if (!rotate_sound.isPlaying) {
				rotate_sound.Play ();
			}
			// offset
			_mouseOffset = (Input.mousePosition - _mouseReference);

			// apply rotation
			_rotation.x = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;

			transform.Rotate(_rotation);

			// store mouse
			_mouseReference = Input.mousePosition;
		}
	}

	void OnMouseDown()
	{
		// rotating flag
		_isRotating = true;

		// store mouse
		_mouseReference = Input.mousePosition;
	}

	void OnMouseUp()
	{
		// rotating flag
		_isRotating = false;
	}

}
