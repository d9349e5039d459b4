/*
 * Tracks whether the player is inside this trigger in one boolean. Objects tagged
 * PlayerReplacement count too unless noreplacement is set. Other tags are ignored.
 */
using UnityEngine;

public class TriggerArea : MonoBehaviour
{
    public bool intriggerarea;
    /// <summary>
    /// When set, PlayerReplacement objects neither set nor clear the flag.
    /// </summary>
    public bool noreplacement;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            intriggerarea = true;
        }
        else if (collision.gameObject.tag == "PlayerReplacement")
        {
            if (!noreplacement)
            {
               
                intriggerarea = true;
            }
            
            
        }
    }
    /// <summary>
    /// The flag is not a count, so if both the player and a replacement are inside, either one
    /// leaving clears it.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            intriggerarea = false;
        }
        else if (collision.gameObject.tag == "PlayerReplacement")
        {
            if (!noreplacement)
            {
                intriggerarea = false;
            }
        }
    }
}
