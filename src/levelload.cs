using UnityEngine;
using UnityEngine.SceneManagement;

public class levelload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// nextScene must be set, and persistentData must exist, before this scene loads.
		SceneManager.LoadScene (PlayerData.persistentData.nextScene);
	}
}
