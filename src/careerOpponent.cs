using UnityEngine;

//script for AI opponents

public class careerOpponent : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
