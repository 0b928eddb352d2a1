using UnityEngine;

public class wallForce : MonoBehaviour
{
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Wall")
        {
            // Pushes along world-space left at a point 1.5 units along world Z, for every physics
            // step spent inside a wall.
            rb.AddForceAtPosition(Vector3.left * 20000, rb.transform.position + new Vector3(0, 0, 1.5f));
            print(rb.velocity.magnitude);
        }
    }
}
