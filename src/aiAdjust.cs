/*
 * Tunes an AI opponent car. Awake caches its components and schedules checkPos to run every 10
 * seconds after a 5 second delay. Start sets fixed steering and caution values on the opponent
 * controller. FixedUpdate adds downforce while the car slides and stops wheel spin updates when it
 * is far from the player. checkPos sets tire friction from the race order.
 */
using UnityEngine;

using RGSK;
using EVP;


public class aiAdjust : MonoBehaviour
{
    public Statistics stats;
    public OpponentControl Opponent;
    VehicleController vc;
    Rigidbody RB;

    private void Awake()
    {
        vc = GetComponent<VehicleController>();
        RB = GetComponent<Rigidbody>();
        Opponent = GetComponent<OpponentControl>();
        stats = GetComponent<Statistics>();

        // The method is invoked by its name string, so renaming checkPos silently stops these
        // calls.
        InvokeRepeating("checkPos", 5, 10f);
    }
    private void Start()
    {
        Opponent.brakeSensitivity = 0;
        Opponent.cautionSpeed = 0.5f;
        Opponent.cautionAngle = 45;
        Opponent.cautionAmount = 30;
        Opponent.steerSensitivity = 0.02f;
        Opponent.avoidanceSensitivity = 0.1f;
    }

    private void FixedUpdate()
    {
        // A slip angle over 45 degrees above speed 3 counts as sliding, and downforce is applied
        // only then.
        if (Mathf.Abs(vc.m_speedAngle) > 45 && vc.speed > 3)
        {
            vc.aeroDownforce = 2;
        }
        else
        {
            vc.aeroDownforce = 0;
        }

        // Relies on the player car having registered its transform in gameControl; wheel spin
        // updates stop beyond 25 units from it.
        if (Vector3.Distance(this.transform.position, gameControl.Instance.playerPos.position) > 25f)
        {
            vc.spinUpdateRate = VehicleController.UpdateRate.Disabled;
        }
        else
        {
            vc.spinUpdateRate = VehicleController.UpdateRate.OnFixedUpdate;
        }
    }
    private void checkPos()
    {
        // The leading AI gets lower grip (0.99). While the player leads, the others get 1.1 to
        // 1.3, and otherwise 1.0 to 1.2, so trailing cars grip more.
        if (stats.rank == 1)
        {
            vc.tireFriction = 0.99f;
        }
        else if (gameControl.Instance.playerRank == 1)
        {
            vc.tireFriction = 1.1f + Random.Range(0f, 0.2f);
        }
        else
        {
            vc.tireFriction = 1.0f + Random.Range(0f, 0.2f);
        }
    }

}
