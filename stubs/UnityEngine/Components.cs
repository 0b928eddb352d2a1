// Stand-in for Unity's built-in components and assets (UnityEngine). Nothing is simulated or drawn: Rigidbody only
// holds its velocities, and collisions reach scripts through SendMessage.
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

	public class Collider : Component
	{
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
