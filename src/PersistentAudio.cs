/*
 * Keeps its object alive across scene loads and publishes it through a static Instance set in
 * Start.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class PersistentAudio : MonoBehaviour {
	
	public static PersistentAudio Instance;
	public int type;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		}
		
	void Start () {
		Instance = this ;
	
	

}
}
