/*
 * Carries the player on a moving block by parenting it while it stands on top, and releases it to
 * the scene root when contact ends.
 */
using UnityEngine;

public class StandBlock : MonoBehaviour
{
    public Transform bottomofhead;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Only contact with the player's checktransform above bottomofhead counts as standing;
            // hits from the side or from below are ignored.
            if (collision.gameObject.GetComponent<PlayerScript>().checktransform.position.y - bottomofhead.position.y > 0)
            {
                collision.transform.SetParent(transform);
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.transform.SetParent(null);
        }
    }
}
