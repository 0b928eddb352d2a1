/*
 * Adds up how far the object travels by summing each frame's straight-line move into
 * totalDistance.
 */
using UnityEngine;
using RGSK;
using EVP;
public class Odometer : MonoBehaviour {

	public float totalDistance;
	private Vector3 lastPosition;

		void Start () {
		lastPosition = transform.position;
		}
		
	void Update () {

		float distance = Vector3.Distance(lastPosition, transform.position);
		totalDistance += distance;
		lastPosition = transform.position;
	}
}
