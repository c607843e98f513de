/*
 * Gives an object health that hits reduce. At zero it gains a Rigidbody if it lacks one, is
 * unfrozen and launched, and is destroyed after 60 seconds.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Breakeable : MonoBehaviour
{
    public float mass = 100;
    public float breakForceMultiplier = 1;
    public float health = 1;
    int meshIndex;
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Break(Vector3 force, float damage)
    {
        if (health > 0)
        {
            health -= damage;
            if (health <= 0)
            {
                Debug.Log("Destroy object");

                if (rb == null)
                {
                    rb = gameObject.AddComponent<Rigidbody>();
                    rb.mass = mass;
                }
                rb.constraints = RigidbodyConstraints.None;
                // Velocity is force times multiplier over mass, so force 500, multiplier 1 and
                // mass 100 give speed 5.
                rb.velocity = force * breakForceMultiplier / mass;

                Destroy(gameObject, 60);
            }
        }
        else
        {
            // Once broken, later hits only relaunch the body.
            rb.velocity = force * breakForceMultiplier / mass;
        }
    }
}
