using UnityEngine;

public class camFollow : MonoBehaviour {
	public Transform target;
	public Transform camPos1;
	public int camPos; //1=rear,2=top,3=dash
	public float adjust;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	// Use this for initialization
	void Start () {
		// Start sets mode 1 and then switches, so the camera actually begins in mode 2 with
		// distance 8 and height 2.
		camPos = 1;
		switchCam ();
	}
	
	// LateUpdate is called after all Update functions
	void LateUpdate () {
		if (camPos == 1) {
			updateFollow ();
		} 
		else if (camPos == 2) {
			updateFollow ();
		}
		else if (camPos == 3) {
			updateDash ();
		}
	}

	/// <summary>
	/// Steps the view 1 to 2 to 3 and back to 1. The else-if chain makes one step per call. Mode 3
	/// keeps the distance and height from mode 2.
	/// </summary>
	public void switchCam() {
		if (camPos == 1) { //rear
			camPos = 2; //top
			GetComponent<Camera>().fieldOfView = 60;
			distance = 8.0f;
			height = 2.0f;
		}
		else if (camPos == 2) { //top
			camPos = 3; //dash
			GetComponent<Camera>().fieldOfView = 60;
		}
		else if (camPos == 3) { //dash
			camPos = 1; //rear
			GetComponent<Camera>().fieldOfView = 60;
			distance = 6.0f;
			height = 1.5f;
		}
	}

	void updateDash() {
		// The transform is looked up by name once and then cached. GameObject.Find returns null
		// when nothing is named camPos1.
		if (!camPos1) {
			camPos1 = GameObject.Find ("camPos1").transform;
		}
		transform.position = camPos1.transform.position;
		transform.rotation = camPos1.transform.rotation;
	}

	void updateFollow() {
		// Find the target if none is set
		if (!target) {
			target = GameObject.Find("camTarget").transform;
		}

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + adjust;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only yaw and height are damped. The position is rebuilt from the target every frame.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt (target);
	}
}
