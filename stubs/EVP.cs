// Stand-in for the vehicle physics EVP: fields only, nothing drives.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public enum UpdateRate { Disabled, OnFixedUpdate }
		public UpdateRate spinUpdateRate = UpdateRate.OnFixedUpdate;
		public float maxSpeedForward, maxBrakeForce, tireFriction, aeroDownforce, speed, m_speedAngle;
	}

	public class VehicleDamage : MonoBehaviour
	{
		public float multiplier = 1;
	}

	public class VehicleStandardInput : MonoBehaviour
	{
	}
}
