/*
 * Swaps this object's position, rotation and velocity with Flap's when the player enters its
 * trigger, so the two trade places and keep each other's motion.
 */
using UnityEngine;

public class FlapSwitcher : MonoBehaviour
{
    public Transform Flap;
    private Vector3 Flapposition;
    private Quaternion Flaprotation;
    private Vector2 Flapvelocity;
    public Rigidbody2D rb;
    public Rigidbody2D rbFlap;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Each swap goes through a temporary field, since assigning one side first would lose
            // its old value.
            Flapposition = Flap.position;
            Flap.position = transform.position;
            transform.position = Flapposition;

            Flaprotation = Flap.rotation;
            Flap.rotation = transform.rotation;
            transform.rotation = Flaprotation;

            Flapvelocity = rbFlap.velocity;
            rbFlap.velocity = rb.velocity;
            rb.velocity = Flapvelocity;

        }
    }
}
