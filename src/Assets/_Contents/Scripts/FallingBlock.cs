/*
 * Makes a block fall after the player touches it. The first touch starts a timer; after maxtimer
 * seconds the block changes layer and slides to finalpositiontransform at finalspd units per
 * second. It can optionally disable itself on arrival.
 */
using UnityEngine;

public class FallingBlock : MonoBehaviour
{
    public bool starttime, drop, disableatfinalpos;
    public float timer, maxtimer, finalspd;
    public int layerint;
    public Transform finalpositiontransform;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(starttime && !drop)
        {
            if(timer < maxtimer)
            {
                timer += Time.deltaTime;
            }
            else
            {
                drop = true;
            }
        }
        if(drop)
        {
            // With maxtimer 0.5 and finalspd 4, the block starts moving half a second after the
            // touch and covers a 2 unit drop in another half second.
            gameObject.layer = layerint;
            transform.position = Vector3.MoveTowards(transform.position, finalpositiontransform.position, Time.deltaTime * finalspd);
            if(transform.position == finalpositiontransform.position && disableatfinalpos)
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            if(starttime == false)
            {
                starttime = true;
            }
        }
    }
}
