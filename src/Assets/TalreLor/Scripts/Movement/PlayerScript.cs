/*
 * Drives a 2D platformer player: Update reads the ground check and either the keyboard or the
 * on-screen button handlers (RightMove, LeftMove, StopMove, Jump, ExtraJump), then writes
 * horizontal velocity, facing and the run animation each frame. Respawn position, death counters
 * and level progress are kept in PlayerPrefs. Die stops input and schedules DeathAfterAnim, which
 * saves the checkpoint and reloads the scene. Start then reads that checkpoint back. NextLevel
 * clears the checkpoint and picks the next scene from the world completion keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    private AdScript ad;
    public Animator anim;
    Rigidbody2D rb;

    //audio
    public AudioSource aud;
    public AudioSource audjump;
    public AudioClip[] walkingclip;
    public AudioClip deathclip;
    public AudioClip jumpclip;

    //movement setting
    public bool run;
    public bool grounded;
    public bool keyboard;
    public bool extrajump;
    public bool onice;
    public bool pressingmove;//for ice
    public bool abletojump;

    public float spd;
    public float jumppower;
    /// <summary>
    /// Horizontal input in the range -1 to 1, multiplied by spd into the x velocity each frame; on
    /// ice it decays toward 0 instead of snapping.
    /// </summary>
    public float h;
    public float lerpspd;
    public float maxvelocity;
    public float icefriction;
    public Transform checktransform;
    public float groundcheckradius;
    public LayerMask groundlayermask;
    //save progress
    public Vector3 savepoint;
    public bool dead;
    SpriteRenderer spriteren;
    public Sprite deathsprite;
    void Start()
    {
       
        // Both sources use the "sfx" pref, which is 1 when never set.
        aud.volume = PlayerPrefs.GetFloat("sfx", 1);
        audjump.volume = PlayerPrefs.GetFloat("sfx", 1);
        ad = GameObject.FindObjectOfType<AdScript>();
        // Keyboard input is off at start, so Update's key polling stays inactive unless something
        // sets this later.
        keyboard = false;
        spriteren = GetComponent<SpriteRenderer>();
        // Unset prefs give 0, so a fresh level spawns the player at the world origin.
        savepoint = new Vector3(PlayerPrefs.GetFloat("spawnx"), PlayerPrefs.GetFloat("spawny"));
        transform.position = savepoint;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    public void GoToSave()
    {
        transform.position = savepoint;
    }

    public void Run()
    {
        run = true;
        anim.SetBool("moving", true);
    }

    public void StopRun()
    {
        run = false;
        anim.SetBool("moving", false);
    }

    public void RightMove()
    {
        h = 1;
        pressingmove = true;
    }

    public void LeftMove()
    {
        h = -1;
        pressingmove = true;
    }

    public void StopMove()
    {
        // On ice h is left as it is so Update's lerp can slide the player to a stop; elsewhere the
        // stop is immediate.
        if (!onice)
        {
            h = 0;
        }
        pressingmove = false;

    }

    public void Jump2()
    {
    }
    public void Jump()
    {
        if (!dead)
        {
            if (grounded)
            {


                // The jump fires only while vertical speed is between -0.02 and 0.01, so a player
                // still rising from a jump (y = 0.5) cannot add a second impulse while the ground
                // circle still overlaps.
                if (rb.velocity.y > -0.02f)
                {
                    if (rb.velocity.y < 0.01f)
                    {
                        rb.AddForce(Vector2.up * jumppower);
                        JumpClipPlay();
                    }

                }
            }
        }
    }

    public void Die()
    {
        Debug.Log("die");
        if (!dead)
        {
        dead = true;
        anim.enabled = false;
        spriteren.sprite = deathsprite;
        // The small upward hop plays as the death animation, since the Animator is already
        // disabled and the sprite has been swapped.
        VelocityZeroThenJump();
        // Invoke finds the method by its name string, so renaming DeathAfterAnim stops the respawn
        // without a compile error.
        Invoke("DeathAfterAnim", 1f);
        DeathClipPlay();
        // Disabling this component stops Update, so no input or movement runs during the death
        // delay.
        SetScriptdisable();
        }
    }
    public void DeathAfterAnim()
    {
        PlayerPrefs.SetInt("DeathCounter", PlayerPrefs.GetInt("DeathCounter", 0) + 1);
        PlayerPrefs.SetInt("TotalDeathCount", PlayerPrefs.GetInt("TotalDeathCount", 0) + 1);
        PlayerPrefs.SetInt("DeathCount", PlayerPrefs.GetInt("DeathCount", 0) + 1);
        // The interstitial is shown on every tenth death: after 9 earlier deaths, this call raises
        // DeathCount to 10, shows the ad (unless keyboard is on) and resets the count to 0.
        if (PlayerPrefs.GetInt("DeathCount", 0) >= 10)
        {
            if (!keyboard)
            {
                ad.showInterstitialAd();
            }
            PlayerPrefs.SetInt("DeathCount", 0);
        }
        // Writing the checkpoint before the reload is what lets Start place the player back at
        // savepoint.
        PlayerPrefs.SetFloat("spawnx", savepoint.x);
        PlayerPrefs.SetFloat("spawny", savepoint.y);
        ReloadScene();
    }

    public void SetScriptdisable()
    {
        gameObject.GetComponent<PlayerScript>().enabled = false;
    }
    public void VelocityZeroThenJump()
    {
        rb.velocity = Vector2.zero;
        rb.AddForce(Vector2.up * jumppower);
    }
    public void VelocityZero()
    {
        rb.velocity = Vector2.zero;
    }
    public void ExtraJump()
    {
        if (extrajump && !dead)
        {
            // Zeroing the vertical speed first makes the extra jump reach the same height whether
            // the player was falling or rising.
            rb.velocity = new Vector2(rb.velocity.x, 0);
            rb.AddForce(Vector2.up * jumppower);
            JumpClipPlay();
            extrajump = false;
            // The extra jump is re-armed after 0.5 s, again through a name string.
            Invoke("ExtraJumpTrue", 0.5f);
        }
    }
    public void ExtraJumpTrue()
    {
        extrajump = true;
    }

    public void WalkClipPlay()
    {
        aud.clip = walkingclip[Random.Range(0, walkingclip.Length)];
        aud.Play();
    }
    public void JumpClipPlay()
    {
        audjump.clip = jumpclip;
        audjump.Play();
    }
    public void DeathClipPlay()
    {
        aud.clip = deathclip;
        aud.Play();
    }

   
    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void WinAnim()
    {
        anim.SetBool("win", true);
    }

    public void NextLevel()
    {
        PlayerPrefs.SetInt("DeathCounter", 0);
        PlayerPrefs.SetFloat("spawnx", 0);
        PlayerPrefs.SetFloat("spawny", 0);
        // Stays true unless the current scene is build index 5, 11 or 17 and at least one of that
        // world's five keys is still 0.
        bool firstroom = true;
        if (SceneManager.GetActiveScene().buildIndex == 5 ||
            SceneManager.GetActiveScene().buildIndex == 11 ||
            SceneManager.GetActiveScene().buildIndex == 17)
        {
            if (SceneManager.GetActiveScene().buildIndex == 5) // first world
            {
                for (int i = 1; i < 6; i++)
                {
                    string str = "world1-" + i.ToString();
                    if (PlayerPrefs.GetInt(str, 0) == 0)
                    {
                        firstroom = false;
                    }
                    Debug.Log(str);
                }
            }
            else if (SceneManager.GetActiveScene().buildIndex == 11)
            {
                for (int i = 1; i < 6; i++)
                {
                    string str = "world2-" + i.ToString();
                    if (PlayerPrefs.GetInt(str, 0) == 0)
                    {
                        firstroom = false;
                    }
                }
            }
            else if (SceneManager.GetActiveScene().buildIndex == 17)
            {
                for (int i = 1; i < 6; i++)
                {
                    string str = "world3-" + i.ToString();
                    if (PlayerPrefs.GetInt(str, 0) == 0)
                    {
                        firstroom = false;
                    }
                }
            }
        }

        if (firstroom)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            // Destroys at most one music object before returning to scene 0.
            BackGroundMusic[] objs = FindObjectsOfType<BackGroundMusic>();
            if (objs.Length > 0)
            {
                Destroy(objs[0].gameObject);
            }
            SceneManager.LoadScene(0);
        }
      

       
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (!dead && !PauseMenu.GameIsPaused)
        {
            // The overlap test runs again inside the branch, so grounded is written only when its
            // value changes.
            if (grounded != Physics2D.OverlapCircle(checktransform.position, groundcheckradius, groundlayermask))
            {
                grounded = Physics2D.OverlapCircle(checktransform.position, groundcheckradius, groundlayermask);
            }
            if (anim.GetBool("grounded") != grounded)
            {
                anim.SetBool("grounded", grounded);
            }

            if (keyboard == true)
            {
                if (Input.GetKey("a"))
                {
                    LeftMove();
                }
                else if (Input.GetKey("d"))
                {
                    RightMove();
                }
                else if (!Input.GetKey("d") && !Input.GetKey("a"))
                {
                    StopMove();
                }
                if (Input.GetKeyDown("w"))
                {
                    Jump();
                }
            }

            // Each frame with no move input on ice, h moves toward 0 by the icefriction fraction:
            // with h = 1 and 0.1 it goes 0.9, then 0.81.
            if (onice && !pressingmove)
            {
                h = Mathf.Lerp(h, 0, icefriction);
            }
            else if (!pressingmove && h != 0 && !keyboard)
            {
                h = 0;
            }

            // Vertical velocity is kept so gravity and jump impulses are not overwritten.
            rb.velocity = new Vector2(h * spd, rb.velocity.y);


            if (h > 0)
            {
                transform.eulerAngles = Vector3.zero;
            }
            else if (h < 0)
            {
                // Facing left is a 180° turn around the y axis rather than a sprite flip.
                transform.eulerAngles = Vector3.up * 180;
            }

            // The run animation changes only on the ground, so it keeps its state while airborne.
            if (grounded)
            {
                if (pressingmove)
                {
                    if (!run)
                    {
                        Run();
                    }
                }
                else
                {
                    if (run)
                    {
                        StopRun();
                    }
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == groundlayermask)
        {
            if (grounded)
            {
                rb.velocity = new Vector2(rb.velocity.x, 0);
            }
        }
    }
}
