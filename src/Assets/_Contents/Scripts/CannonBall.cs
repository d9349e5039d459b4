/*
 * Drives a pooled projectile. Shoot arms it with a velocity and a fresh lifetime, and Update holds
 * that velocity until maxtimer seconds pass, then deactivates it. Collisions decide whether a
 * player stomps the ball or is killed by it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CannonBall : MonoBehaviour
{
    public bool nostomp;
    public Transform bottomofhead;
    public CircleCollider2D coll;
    public Vector2 speed;
    public Rigidbody2D rb;
    public float timer;
    public float maxtimer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Shoot(Vector2 spd)
    {
        timer = 0;
        speed = spd;
        coll.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is reassigned every frame, so gravity and bounces never change the set course.
        rb.velocity = speed;
        if(timer > maxtimer)
        {
            speed = Vector2.zero;
            if(coll != null)
            {
                coll.enabled = false;
            }
            gameObject.SetActive(false);
        }
        else
        {
            timer += Time.deltaTime;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!nostomp)
            {
                // A stomp counts when the player's check point is above the ball's bottomofhead
                // point. The ball is then removed and the player gets an extra jump; otherwise the
                // player dies.
                if (collision.gameObject.GetComponent<PlayerScript>().checktransform.position.y - bottomofhead.position.y > 0)
                {
                    speed = Vector2.zero;
                    coll.enabled = false;
                    gameObject.SetActive(false);
                    collision.gameObject.GetComponent<PlayerScript>().ExtraJump();
                }
                else
                {
                    collision.gameObject.GetComponent<PlayerScript>().Die();
                }
            }
            else
            {
                collision.gameObject.GetComponent<PlayerScript>().Die();
            }

        }
        else if (collision.gameObject.tag == "Flap")
        {
            // A flappy mount only matters while ridden, and then its rider is killed through
            // PlayerReplacement.
            if (collision.gameObject.GetComponent<FlappyScript>().onmount)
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
