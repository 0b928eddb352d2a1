// Stand-in for Unity's built-in components and assets (UnityEngine). Nothing is simulated or drawn: Rigidbody only
// holds its velocities, a Collider is a box, and collisions reach scripts through SendMessage.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;

		// The change of velocity that the force makes over one frame.
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity = velocity + force / mass * Time.deltaTime; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystemRenderer : Component
	{
		public Material material;
	}

	// A box of the given size at its object's position and rotation.
	public class Collider : Component
	{
		public Vector3 size;

		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			l = new Vector3(System.Math.Clamp(l.x, -size.x / 2, size.x / 2), System.Math.Clamp(l.y, -size.y / 2, size.y / 2), System.Math.Clamp(l.z, -size.z / 2, size.z / 2));
			return transform.position + transform.rotation * l;
		}
	}

	public class Collision
	{
		public Transform transform;
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}
}
