/*
 * Fires pooled cannonballs from shootpos at the fixed velocity spd, either every shoottime seconds
 * from Update or, with notimer set, only through outside calls to Shoot. Start builds a 20-ball
 * pool once, and Shoot walks it round-robin, playing its sound only when the player is near.
 */
using UnityEngine;

public class Shooter : MonoBehaviour
{
    public GameObject cannonballprefab;
    public int count;
    public float timer;
    public float shoottime;
    public float bulletlife;
    public Transform shootpos;
    public Vector2 spd;
    /// <summary>
    /// Fixed pool of 20; after the 20th shot the oldest ball is reused, even if it is still in
    /// flight.
    /// </summary>
    GameObject[] cannonball = new GameObject[20];
    CannonBall[] cannonscript = new CannonBall[20];
    AudioSource aud;
    Transform playertransform;
    public float auddistance;

    public bool notimer;

    // Start is called before the first frame update
    void Start()
    {
        playertransform = FindObjectOfType<PlayerScript>().transform;
        aud = GetComponent<AudioSource>();
        for (int i = 0; i < cannonball.Length; i++)
        {
            cannonball[i] = Instantiate(cannonballprefab);
            cannonball[i].gameObject.SetActive(false);
            cannonscript[i] = cannonball[i].GetComponent<CannonBall>();
            cannonscript[i].maxtimer = bulletlife;
            
        }

     
    }

    public void Shoot()
    {
        cannonball[count].transform.position = shootpos.position;
        cannonball[count].SetActive(true);
        cannonscript[count].Shoot(spd);
        count++;
        // Only horizontal distance is checked against auddistance; vertical distance is ignored.
        if (Mathf.Abs(playertransform.position.x - transform.position.x) < auddistance)
        {
            aud.Play();
        }
      
        if (count > cannonball.Length - 1)
        {
            count = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (notimer)
        {
            return;
        }
        if (timer < shoottime)
        {
            timer += Time.deltaTime;
        }
        else
        {
            Shoot();
            
            timer = 0;
        }
    }
}
