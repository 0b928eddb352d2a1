/*
 * Drives the player car's race-time behaviour. Awake registers the car in gameControl, caches
 * components and turns damage off when that option is disabled. Start removes the standard input
 * component and, outside single races, scales brakes, grip and top speed by the saved tuning
 * values. FixedUpdate turns the camera while reversing, computes the lead over second place, hides
 * the blob shadow when the car is rolled, and publishes the rank.
 */
using UnityEngine;
using EVP;
using RGSK;

public class playerManager : MonoBehaviour
{
    public Statistics stats;
    public Rigidbody Body;
    public VehicleController Vehicle;
    public int qClass;
    PlayerControl pc;
    camFollow camScript;
    public float TireFrictionBase;
    public Transform blobShadow;

    private void Awake()
    {
        gameControl.Instance.playerPos = this.transform;
        Body = this.GetComponent<Rigidbody>();
        Vehicle = this.GetComponent<VehicleController>();
        pc = this.GetComponent<PlayerControl>();
        stats = this.GetComponent<Statistics>();

        if (PlayerData.persistentData)
        {
            if (!PlayerData.persistentData.optDmg)
            {
                // A zero multiplier keeps the damage component in place but stops it from applying
                // damage.
                gameObject.GetComponent<VehicleDamage>().multiplier = 0;
            }
        }
    }
    private void Start()
    {
        // Both branches remove VehicleStandardInput; the editor branch also switches PlayerControl
        // to desktop input.
        if (Application.isEditor)
        {
            GetComponent<PlayerControl>().inputType = PlayerControl.InputTypes.Desktop;
            Destroy(GetComponent<VehicleStandardInput>());
        }
        else
        {
            Destroy(GetComponent<VehicleStandardInput>());
        }
        camScript = GameObject.Find("Main Camera").GetComponent<camFollow>();
        if (PlayerData.persistentData != null)
        {
            if (!PlayerData.persistentData.IsSingleRace)
            {
                // Tuning values act as percentages of the prefab's base values; for example,
                // tuBrakes 80 leaves 80% of the brake force. They are applied once, in Start.
                Vehicle.maxBrakeForce = Vehicle.maxBrakeForce * PlayerData.persistentData.tuBrakes / 100;
                Vehicle.tireFriction = Vehicle.tireFriction * PlayerData.persistentData.tuHandle / 100;
                Vehicle.maxSpeedForward = Vehicle.maxSpeedForward * PlayerData.persistentData.tuPower / 100;
            }
        }
    }
    private void FixedUpdate()
    {
        if (Vehicle.speed < -1)
        {
            camScript.adjust = 180f;
        }
        else
        {
            camScript.adjust = 0f;
        }

        if (stats.rank == 1)
        {
            // Converts the completion gap to second place into time at the leader's average rate.
            // For example, a total time of 60, completion 50 and second place at 45 give 60 / 50 ×
            // 5 = 6. Needs at least two entries in racerRanks.
            gameControl.Instance.playerLead = (stats.totalTimeCounter / RankManager.instance.racerRanks[stats.rank - 1].raceCompletion) * (RankManager.instance.racerRanks[stats.rank - 1].raceCompletion - RankManager.instance.racerRanks[stats.rank].raceCompletion);
        }
        else
        {
            gameControl.Instance.playerLead = 0;
        }

        // Roll angles between 30 and 330 degrees mean the car is tilted more than 30 degrees
        // either way.
        if (this.transform.rotation.eulerAngles.z > 30 && this.transform.rotation.eulerAngles.z < 330)
        {
            blobShadow.gameObject.SetActive(false);

        }
        else
        {
            blobShadow.gameObject.SetActive(true);
        }

        gameControl.Instance.playerRank = stats.rank;
    }

    private void posCheck()
    {
        gameControl.Instance.playerRank = stats.rank;
    }
    public void finishProcedure()
    {
        // At the finish the top speed is halved and grip is fixed at 2.25, whatever the tuning
        // applied in Start.
        Vehicle.maxSpeedForward = Vehicle.maxSpeedForward / 2;
        Vehicle.tireFriction = 2.25f;
    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.transform.tag == "Wall")
        {
            // Each wall hit keeps about 77% of both linear and angular velocity (1 / 1.3).
            Body.velocity = Body.velocity / 1.3f;
            Body.angularVelocity = Body.angularVelocity / 1.3f;
        }
    }
}
