/*
 * Breaks a box when the player hits it from below while rising or still, when a Flap-tagged object
 * hits it from below, or when a linked trigger area is entered. Each break turns off the box
 * collider, plays the optional sound, and shows one set of objects while hiding another. After
 * maxtimer seconds it hides the shown objects again, unless notimer is set.
 */
using UnityEngine;

public class BreakBox : MonoBehaviour
{
    /// <summary>
    /// A hit counts as from below only when the other collider's top edge is under this transform's
    /// y.
    /// </summary>
    public Transform bottomofhead;

    public GameObject[] activatewhenbreak;
    public GameObject[] deactivatewhenbreak;
    BoxCollider2D boxcoll;
    AudioSource aud;

    public float timer;
    public float maxtimer;
    /// <summary>
    /// Set by every break path; once true, the trigger check is skipped and Update runs the timer.
    /// </summary>
    public bool breakbox;
    public bool notimer;
    public bool hastriggerarea;
    public TriggerArea triggerscript;
    // Start is called before the first frame update
    void Start()
    {
        boxcoll = GetComponent<BoxCollider2D>();
        aud = GetComponent<AudioSource>();
        // The AudioSource is optional, so PlayAud also checks for null.
        if(aud != null)
        {
            aud.volume = PlayerPrefs.GetFloat("sfx", 1f);
        }
    }
    public void PlayAud()
    {
        if(aud != null)
        {
            aud.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(hastriggerarea && !breakbox)
        {
            if(triggerscript.intriggerarea)
            {
                breakbox = true;
                boxcoll.enabled = false;
                PlayAud();
                for (int i = 0; i < activatewhenbreak.Length; i++)
                {
                    activatewhenbreak[i].SetActive(true);
                }
                for (int i = 0; i < deactivatewhenbreak.Length; i++)
                {
                    deactivatewhenbreak[i].SetActive(false);
                }
            }
        }
        if(breakbox)
        {
            // The timer stops just past maxtimer; with maxtimer 2 it halts near 2.0 plus one
            // frame.
            if(timer <= maxtimer)
            {
                timer += Time.deltaTime;
            }
            // Runs every frame after the timeout, hiding the objects again each time.
            if(timer > maxtimer && !notimer)
            {
                for (int i = 0; i < activatewhenbreak.Length; i++)
                {
                    activatewhenbreak[i].SetActive(false);
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.name);
        if(collision.gameObject.tag == "Player")
        {
            if(collision.collider.bounds.max.y < bottomofhead.position.y)
            {
                // Non-negative y velocity means the player is rising or still, not landing on top.
                if(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y >= 0)
                {
                    breakbox = true;
                    boxcoll.enabled = false;
                    PlayAud();
                    for(int i = 0; i < activatewhenbreak.Length; i++)
                    {
                        activatewhenbreak[i].SetActive(true);
                    }
                    for(int i =0; i < deactivatewhenbreak.Length; i++)
                    {
                        deactivatewhenbreak[i].SetActive(false);
                    }
                }
            }
        }
        else if(collision.gameObject.tag == "Flap")
        {
            // Flap hits break the box without the velocity check.
            if(collision.collider.bounds.max.y < bottomofhead.position.y)
            {
                Debug.Log("he");
                    breakbox = true;
                    boxcoll.enabled = false;
                    PlayAud();
                    for (int i = 0; i < activatewhenbreak.Length; i++)
                    {
                        activatewhenbreak[i].SetActive(true);
                    }
                    for (int i = 0; i < deactivatewhenbreak.Length; i++)
                    {
                        deactivatewhenbreak[i].SetActive(false);
                    }
            }
        }
    }
}
