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
            // Pushes away from the wall's nearest point, at a point 1.5 units ahead of the car, for
            // every physics step spent inside a wall.
            rb.AddForceAtPosition((rb.transform.position - other.ClosestPoint(rb.transform.position)).normalized * 20000, rb.transform.TransformPoint(new Vector3(0, 0, 1.5f)));
            print(rb.velocity.magnitude);
        }
    }
}
