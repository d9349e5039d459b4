/*
 * Drives a boss that fires two pools of projectiles, large ones from cannonball and small ones
 * from scannonball, at the player, at random points along a line, or straight sideways, each shot
 * method taking an index into shootpos. Start hides the background music and fills both 50-slot
 * pools, and every shot method then advances one shared count index and wraps it at 50. Tallies of
 * small and large shots set the animator triggers Trigger1 and Trigger2.
 */
using UnityEngine;

public class SnowBoss : MonoBehaviour
{
    public GameObject[] objects;
    public GameObject[] greensigns;
    public GameObject[] redsigns;
    public int greensigncount;
    public int redsigncount;
    public Transform[] shootpos;
    public Transform playertransform;
    /// <summary>
    /// maxleftshoot and maxrightshoot bound the x range for random targets; only maxleftshoot's y
    /// is used as the target height.
    /// </summary>
    public Transform maxleftshoot;
    public Transform maxrightshoot;
    public GameObject cannonballprefab;
    public GameObject scannonprefab;
    public float bulletlife;
    public float shootplayerspd;
    public float shootplayerspdsmall;
    /// <summary>
    /// A single write index shared by both pools, so each shot of either size also moves the other
    /// pool's next slot.
    /// </summary>
    public int count;
    public int smallshoot;
    public int bigshoot;
    GameObject[] cannonball = new GameObject[50];
    CannonBall[] cannonscript = new CannonBall[50];
    GameObject[] scannonball = new GameObject[50];
    CannonBall[] scannonscript = new CannonBall[50];
    Vector2 vec2;
    Animator anim;
    public MusicVolume musicvolscript;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        MainAudDisabled();
        for (int i = 0; i < cannonball.Length; i++)
        {
            cannonball[i] = Instantiate(cannonballprefab);
            cannonball[i].gameObject.SetActive(false);
            cannonscript[i] = cannonball[i].GetComponent<CannonBall>();
            cannonscript[i].maxtimer = bulletlife;

        }
        // Both pools have 50 slots, so the same bound covers each.
        for (int i = 0; i < cannonball.Length; i++)
        {
            scannonball[i] = Instantiate(scannonprefab);
            scannonball[i].gameObject.SetActive(false);
            scannonscript[i] = scannonball[i].GetComponent<CannonBall>();
            scannonscript[i].maxtimer = bulletlife;
        }
    }

    public void VolChange()
    {
        musicvolscript.DecreaseVolume();
    }

    public void ChangeShootSpd(float i)
    {
        shootplayerspd = i;
    }

    public void ShootAtPlayer(int i)
    {
        cannonball[count].transform.position = shootpos[i].position;
        cannonball[count].SetActive(true);
        // Aims from the muzzle at the player's current position, normalized so the speed is
        // shootplayerspd whatever the distance.
        vec2 = ((playertransform.position - shootpos[i].position).normalized) * (shootplayerspd);
        cannonscript[count].Shoot(vec2);
        count++;
        bigshoot++;
        // Counts large aimed shots; from the fourth one on, every call sets Trigger2 while the
        // tally stays above 3.
        if (bigshoot>3)
        {
            anim.SetTrigger("Trigger2");
        }
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void ShootAtRandom(int i)
    {
        cannonball[count].transform.position = shootpos[i].position;
        cannonball[count].SetActive(true);
        // Picks a random target x between the two bounds at maxleftshoot's height, e.g. bounds at
        // x -4 and 4 with y 0 give a point like (1.7, 0).
        vec2 = new Vector2(Random.Range(maxleftshoot.position.x, maxrightshoot.position.x), maxleftshoot.position.y);
        vec2 = ((vec2- (Vector2)shootpos[i].position).normalized) * (shootplayerspd);
        cannonscript[count].Shoot(vec2);
        count++;
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void ShootAtRandomSmall(int i)
    {
        scannonball[count].transform.position = shootpos[i].position;
        scannonball[count].SetActive(true);
        vec2 = new Vector2(Random.Range(maxleftshoot.position.x, maxrightshoot.position.x), maxleftshoot.position.y);
        vec2 = ((vec2 - (Vector2)shootpos[i].position).normalized) * (shootplayerspdsmall);
        scannonscript[count].Shoot(vec2);
        count++;
        smallshoot++;
        // Shares the smallshoot tally with ShootAtPlayerSmall; once it passes 10, each call sets
        // Trigger1.
        if (smallshoot>10)
        {
            anim.SetTrigger("Trigger1");
        }
        
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void ShootAtPlayerSmall(int i)
    {

        scannonball[count].transform.position = shootpos[i].position;
        scannonball[count].SetActive(true);
        vec2 = ((playertransform.position - shootpos[i].position).normalized) * (shootplayerspdsmall);
        scannonscript[count].Shoot(vec2);
        count++;
        smallshoot++;
        if (smallshoot > 10)
        {
            anim.SetTrigger("Trigger1");
        }

        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void ShootAtPlayerSmallSpecial(int i)
    {
        // Fires a spread of nine: this loop aims at the player offset 0, 0.5, 1, 1.5 and 2 units
        // right, the next loop at 0.5 to 2 units left, leaving out the centre already covered.
        for (int k = 0; k < 5; k++)
        {
            scannonball[count].transform.position = shootpos[i].position;
            scannonball[count].SetActive(true);
            vec2 = (( playertransform.position+Vector3.right * 0.5f *( k)- shootpos[i].position).normalized) * (shootplayerspdsmall);
            scannonscript[count].Shoot(vec2);
            count++;
            if (count > cannonball.Length - 1)
            {
                count = 0;
            }
        }
        for (int k = 1; k < 5; k++)
        {
            scannonball[count].transform.position = shootpos[i].position;
            scannonball[count].SetActive(true);
            vec2 = ((playertransform.position + Vector3.left * 0.5f * (k) - shootpos[i].position).normalized) * (shootplayerspdsmall);
            scannonscript[count].Shoot(vec2);
            count++;
            if (count > cannonball.Length - 1)
            {
                count = 0;
            }
        }
        // The whole spread counts as one small shot, and this path sets the trigger above 5 rather
        // than above 10.
        smallshoot++;
        if (smallshoot > 5)
        {
            anim.SetTrigger("Trigger1");
        }
        
    }

    public void ShootRight(int i)
    {
        cannonball[count].transform.position = shootpos[i].position;
        cannonball[count].SetActive(true);
        // Fixed horizontal shot at the large speed; the index only chooses the muzzle.
        vec2 = (Vector2.right.normalized) * (shootplayerspd);
        cannonscript[count].Shoot(vec2);
        count++;
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    public void ShootLeft(int i)
    {
        cannonball[count].transform.position = shootpos[i].position;
        cannonball[count].SetActive(true);
        vec2 = (Vector2.left.normalized) * (shootplayerspd);
        cannonscript[count].Shoot(vec2);
        count++;
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }
    public void MainAudDisabled()
    {
        // Takes the first BackGroundMusic found and deactivates it; with none active the [0] index
        // throws.
        FindObjectsOfType<BackGroundMusic>()[0].gameObject.SetActive(false);
    }
    /// <summary>
    /// SetObjectFalse and SetObjectTrue switch objects entries by index, which must be in range.
    /// </summary>
    public void SetObjectFalse(int i)
    {
        objects[i].SetActive(false);
    }
    public void SetObjectTrue(int i)
    {
        objects[i].SetActive(true);
    }
   
    // Update is called once per frame
    void Update()
    {
    }
}
