/*
 * Runs a boss that wakes when the player enters a trigger area, then fires pooled cannonballs in
 * timed phases until stomped to zero life. Fifty cannonballs are created once and reused in a ring
 * through count, which all three shooting methods share. A stomp lowers life and flashes hurtcol,
 * which Update fades back to normcol. At zero life the boss stops attacking and fades to deadcol.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CloudBoss : MonoBehaviour
{
    public TriggerArea trigger;
    public Animator anim;
    public bool transformed;

    public GameObject cannonballprefab;
    /// <summary>
    /// Pool size caps how many shots can be live at once; past 50, the oldest ball is re-armed.
    /// </summary>
    GameObject[] cannonball = new GameObject[50];
    CannonBall[] cannonscript = new CannonBall[50];
    public int count;

    public int life = 3;

    public float timer;
    public float shoottime;

    public float bulletlife;

    public float secondattack;

    public float shootplayerspd;
    public float movingspd;
    public float colorspd;

    public Transform shootpos;
    public Vector2 spd;
    public Vector2[] spd1;

    AudioSource aud;

    public Transform playertransform;
    public Transform bottomofhead;
    public Transform maxleft, maxright;

    public bool nostomp;
    public bool goleft;

    BackGroundMusic[] music;

    public Color hurtcol;
    public Color normcol;
    public Color deadcol;

    bool dead;
    SpriteRenderer sprite;
    // Start is called before the first frame update
    void Start()
    {
        // A random start between 0 and 0.29 seconds offsets the first shot.
        timer = Random.Range(0, 0.29f);
        sprite = GetComponent<SpriteRenderer>();
        aud = GetComponent<AudioSource>();
        aud.volume = PlayerPrefs.GetFloat("Volume", 1f);
        for (int i = 0; i < cannonball.Length; i++)
        {
            cannonball[i] = Instantiate(cannonballprefab);
            cannonball[i].gameObject.SetActive(false);
            cannonscript[i] = cannonball[i].GetComponent<CannonBall>();
            cannonscript[i].maxtimer = bulletlife;
        }
    }

    public void MainAudDisabled()
    {
        FindObjectsOfType<BackGroundMusic>()[0].gameObject.SetActive(false);
    }

    public void AudEnabled()
    {
        aud.enabled = true;
        aud.Play();
    }
    public void Shoot()
    {

        cannonball[count].transform.position = shootpos.position;
        cannonball[count].SetActive(true);

        cannonscript[count].Shoot(spd);

        count++;
        // Wraps count back to 0 after index 49.
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void ShootAtPlayer()
    {
        cannonball[count].transform.position = shootpos.position;
        cannonball[count].SetActive(true);

        // Aims along the boss-to-player direction at shootplayerspd; normalizing keeps the speed
        // the same at any distance.
        Vector3 temp = playertransform.position - transform.position;
        cannonscript[count].Shoot(temp.normalized*shootplayerspd);

        count++;
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void Shoot1()
    {
        // Fires one ball per spd1 entry in a single call, each taking the next pool slot.
        for (int i = 0; i < spd1.Length; i++)
        {
            cannonball[count].transform.position = shootpos.position;
            cannonball[count].SetActive(true);

            cannonscript[count].Shoot(spd1[i]);

            count++;
            if (count > cannonball.Length - 1)
            {
                count = 0;
            }
        }
    }

    public void SecondattackZero()
    {
        shoottime = 0.3f;
        secondattack = 0;
        anim.SetBool("attack", false);
    }

    public void Dead()
    {
        dead = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Once dead, only the colour fade runs; no shooting or transform checks happen.
        if(dead)
        {
            if(sprite.color != deadcol)
            {
                sprite.color = Color.Lerp(sprite.color, deadcol, colorspd * Time.deltaTime);
            }
            return;
        }

        if(sprite.color != normcol)
        {
            sprite.color = Color.Lerp(sprite.color, normcol, colorspd * Time.deltaTime);
        }
        if (!transformed)
        {
            if(trigger.intriggerarea)
            {
                anim.SetBool("Transform", true);
                transformed = true;
            }
        }
        else
        {
            // secondattack counts waiting time only. With shoottime 0.3, under 20 it fires spd
            // every 0.3 s; from 20 to 21 nothing fires; from 21 to 30 shoottime becomes 1 and each
            // shot aims at the player. At 30 the attack animation starts, and Update fires nothing
            // until SecondattackZero resets both values.
            if(secondattack >= 30)
            {
                anim.SetBool("attack", true);
            }
            
            if (life > 0)
            {
                if(timer < shoottime)
                {
                    timer +=Time.deltaTime;
                    secondattack += Time.deltaTime;
                }
                else
                {
                    if(secondattack < 20)
                    {
                        Shoot();
                    }
                    else if(secondattack >= 21 && secondattack < 30)
                    {
                        shoottime = 1f;
                        ShootAtPlayer();
                    }
                    timer = 0;
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!nostomp)
            {
                // The player's check point must be above bottomofhead for a stomp. With life 3,
                // the third stomp brings it to 0 and triggers death in the same contact.
                if (collision.gameObject.GetComponent<PlayerScript>().checktransform.position.y - bottomofhead.position.y > 0)
                {
                    if(life > 0)
                    {
                        collision.gameObject.GetComponent<PlayerScript>().ExtraJump();

                        life--;
                        sprite.color = hurtcol;
                    }
                    // Re-checked after the decrement so the killing stomp also sets dead; stomps
                    // on a dead boss give no extra jump.
                    if(life <= 0)
                    {
                        sprite.color = normcol;
                        dead = true;

                        anim.SetBool("dead", true);
                    }
                }
                else
                {
                    if(!dead)
                    {
                        collision.gameObject.GetComponent<PlayerScript>().Die();
                    }
                }
            }
            else
            {
                if (!dead)
                {
                    collision.gameObject.GetComponent<PlayerScript>().Die();
                }
            }
            
        }
    }
}
