/*
 * Spins the menu preview car around its vertical axis at 20 degrees per second.
 */
using UnityEngine;

public class menuCar : MonoBehaviour {
	public string carName;
	public string model;
	
	void Awake () {
		
	}
	void Start () {
		
	}
	
	void Update () {
transform.Rotate(0f,-20f*Time.deltaTime, 0f);
	}
}
