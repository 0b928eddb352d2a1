/*
 * Adapts each AI opponent's car for a race. It caches the vehicle components, turns damage off
 * when that option is off, tunes the opponent AI from gameControl's difficulty, and hides
 * opponents during qualifying. During play it respawns cars that fall out of the world, hides the
 * blob shadow on rolled cars, stops wheel-spin updates for cars far from the player, and slows
 * cars that hit walls.
 */
using UnityEngine;
using RGSK;
using EVP;
public class opponentManager : MonoBehaviour {
	public Statistics stats;
	public OpponentControl OC;
	public Transform playerPos;
	public VehicleController vc;
	public VehicleDamage vd;
	public float TireFrictionBias;
	public Rigidbody rb;
	float stTireFriction, stMaxSpeed;
	public Transform blobShadow;
	bool aidFlag;
	
	void Awake () {
	playerPos = gameControl.Instance.playerPos;
		rb = GetComponent<Rigidbody> ();
		vd = gameObject.GetComponent<VehicleDamage> ();
		vc = gameObject.GetComponent<VehicleController> ();
		OC = gameObject.GetComponent<OpponentControl> ();
		stats = gameObject.GetComponent<Statistics> ();
		if (PlayerData.persistentData && !PlayerData.persistentData.optDmg) {
			vd.multiplier = 0f;
		}
		stTireFriction = vc.tireFriction;
		stMaxSpeed = vc.maxSpeedForward;
}

	void Start () {
		// The distance check runs every 0.75 s after a 3 s delay, except in qualifying, where
		// opponents are disabled.
		if (PlayerData.persistentData != null && !PlayerData.persistentData.IsQualifying) {
			InvokeRepeating ("optimize", 3f, 0.75f);
		}
		OC.avoidanceSensitivity = 0.07f;
		OC.brakeSensitivity = 0.2f;
		// Caution grows with difficulty; e.g. diffN 5 gives 0.2 + 0.35 = 0.55.
		OC.cautionSpeed = 0.2f + (0.07f * gameControl.Instance.diffN);
		if (!PlayerData.persistentData) {
		} else {
			if (!PlayerData.persistentData.IsSingleRace) {
				if (PlayerData.persistentData.league.loadQ) {
					gameObject.SetActive (false);
				}
			} else {
				if (PlayerData.persistentData.IsQualifying) {
					gameObject.SetActive (false);
				}
			}
		}
		
}

	void FixedUpdate () {
		if (transform.position.y < -20f) {
			RaceManager.instance.RespawnRacer (transform, GetComponent<Statistics> ().lastPassedNode, 3f);
		}
		// A roll between 30 and 330 degrees means the car is tilted more than 30 degrees to either
		// side.
		if (transform.rotation.eulerAngles.z > 30f && transform.rotation.eulerAngles.z<330f) {
			blobShadow.gameObject.SetActive (false);
		}else{
			blobShadow.gameObject.SetActive (true);
		}
	}

	void posCheck() {
		
	}
	void optimize() {
		if (!playerPos) {
			playerPos = gameControl.Instance.playerPos;
		}
		// Beyond 25 units from the player, wheel spin updates stop; within that range they run on
		// FixedUpdate.
		if (Vector3.Distance (transform.position, playerPos.position) > 25f) {
			vc.spinUpdateRate=VehicleController.UpdateRate.Disabled;
		} else {
			vc.spinUpdateRate=VehicleController.UpdateRate.OnFixedUpdate;
		}
	}
	public void  finishProcedure() {
		// Halves top speed, e.g. 40 becomes 20.
		vc.maxSpeedForward = vc.maxSpeedForward / 2f;
	}

	void OnCollisionEnter(Collision collisionInfo) {
if (collisionInfo.transform.tag == "Wall") {
			// Each wall hit keeps 1/1.2 of the speed, e.g. 30 drops to 25.
			rb.velocity = rb.velocity/1.2f;
			rb.angularVelocity = rb.angularVelocity/1.2f;
		}
	}
}
