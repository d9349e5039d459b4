/*
 * Kills any playable body that touches it: the player directly, the rider of a flappy mount only
 * while it is mounted, or a PlayerReplacement.
 */
using UnityEngine;

public class DeathCollider : MonoBehaviour
{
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
        if(collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerScript>().Die();
        }
        else if (collision.gameObject.tag == "Flap")
        {
            // An unridden mount is left alone, so it can touch hazards without causing a death.
            if(collision.gameObject.GetComponent<FlappyScript>().onmount)
            {
                collision.gameObject.GetComponent<FlappyScript>().player.GetComponent<PlayerReplacement>().PlayerDie();
            }
        }
        else if (collision.gameObject.tag == "PlayerReplacement")
        {
            collision.gameObject.GetComponent<PlayerReplacement>().PlayerDie();
        }
    }
}
