/*
 * Player-side counterpart of the AI tuning. Awake registers this car as the player's position and
 * schedules checkPos to run every 10 seconds after 5. FixedUpdate adds downforce while the car
 * slides and publishes the car's rank to gameControl each physics step. checkPos sets the top
 * speed to a fixed 50.
 */
using UnityEngine;
using EVP;
using RGSK;

public class playerAdjust : MonoBehaviour
{
    public Statistics stats;
    VehicleController vc;
    Rigidbody RB;

    private void Awake()
    {
        vc = GetComponent<VehicleController>();
        RB = GetComponent<Rigidbody>();
        // Overwrites any transform that was registered earlier, such as one set by playerManager.
        gameControl.Instance.playerPos = this.transform;
        stats = GetComponent<Statistics>();

        InvokeRepeating("checkPos", 5, 10f);
    }
    private void Start()
    {
    }

    private void FixedUpdate()
    {
        if (Mathf.Abs(vc.m_speedAngle) > 45 && vc.speed > 3)
        {
            vc.aeroDownforce = 2;
        }
        else
        {
            vc.aeroDownforce = 0;
        }

        gameControl.Instance.playerRank = stats.rank;
    }
    private void checkPos()
    {
        vc.maxSpeedForward = 50;
    }




}
