/*
 * Plays dust while the rigidbody moves faster than 2 units per second and stops it otherwise; it
 * destroys itself on enable when saved options turn dust off.
 */
using UnityEngine;

public class dust : MonoBehaviour {

	public ParticleSystem Particles; 
	public Rigidbody Body;
	

	void OnEnable() {
		if (PlayerData.persistentData) {
			if (!PlayerData.persistentData.optDust) {
				Destroy (gameObject);
			}
		}
	}

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<ParticleSystemRenderer> ().material = gameControl.Instance.DustMaterial;
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		handleDust ();
	}

	void handleDust() {
		if (Body.velocity.magnitude > 2.0f) {
			Particles.Play ();
		}
		else {
			Particles.Stop ();
		}
	}
}
