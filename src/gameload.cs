using UnityEngine;
using UnityEngine.SceneManagement;

//gameload loads the main splash screen at startup, but it must have the main gui object active
public class gameload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the menu on the first frame. The scene must be in the build settings.
		SceneManager.LoadScene ("mainMenu");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
