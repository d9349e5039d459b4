/*
 * Moves an enemy back and forth and resolves contact with the player. Ground enemies reverse when
 * a raycast ahead meets walllayer; flying ones reverse when passing the x of maxleft or maxright.
 * A stomp from above starts the death animation and stops all patrol movement, while other contact
 * kills the player. Death hides the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class EnemyScript : MonoBehaviour
{
    public float raycastlength;
    public Animator anim;
    public Rigidbody2D rb;
    public LayerMask walllayer, playermask;
    public bool goleft, death, nostomp, fly, noharm;
    public float speed;
    public float raycastdown;
    public float height;
    public Vector3 leftrotation, rightrotation;
    RaycastHit2D rayhit;
    public Transform bottomofhead;
    public Transform maxleft;
    public Transform maxright;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        anim.SetBool("moving", true);
    }

    // Update is called once per frame
    void Update()
    {
        // death freezes the patrol logic; velocity is no longer set here, so physics alone moves
        // the body.
        if (death)
        {
            return;
        }
        if (!fly)
        {
            if (goleft)
            {
                // Only horizontal velocity is set; the vertical part is kept, so gravity still
                // applies to walkers.
                rb.velocity = new Vector2(-speed, rb.velocity.y);
                // Casts from the centre for raycastlength units; a hit flips direction and swaps
                // the facing rotation, so the enemy turns back from the wall.
                if (Physics2D.Raycast(transform.position, Vector2.left, raycastlength, walllayer))
                {
                    goleft = false;
                    transform.eulerAngles = rightrotation;
                }
            }
            else
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
                if (Physics2D.Raycast(transform.position, Vector2.right, raycastlength, walllayer))
                {
                    goleft = true;
                    transform.eulerAngles = leftrotation;
                }
            }
        }
        else if(fly)
        {
            if (goleft)
            {
                rb.velocity = new Vector2(-speed, rb.velocity.y);

                // Flying bounds compare only x; once past maxleft, the enemy heads right from the
                // next frame.
                if(transform.position.x < maxleft.position.x)
                {
                    goleft = false;
                    transform.eulerAngles = rightrotation;
                }
            }
            else
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
                if (transform.position.x > maxright.position.x)
                {
                    goleft = true;
                    transform.eulerAngles = leftrotation;
                }
            }
        }
        
    }

    public void Death()
    {
        gameObject.SetActive(false);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // With nostomp set, every touch kills the player.
            if(!nostomp)
            {
                // A stomp counts when the player's check point is higher than bottomofhead; any
                // positive gap is enough.
                if (collision.gameObject.GetComponent<PlayerScript>().checktransform.position.y - bottomofhead.position.y > 0)
                {
                    anim.SetBool("death", true);
                    collision.gameObject.GetComponent<PlayerScript>().ExtraJump();
                    death = true;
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
            // Mount contact hurts only while ridden, and then the rider dies.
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
