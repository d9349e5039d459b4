/*
 * Handles flags touched by the player or a PlayerReplacement. An ordinary flag raises its
 * animation and stores the flag's savepoint as the respawn point. A win flag plays its sound,
 * mutes background music, records the level as cleared in PlayerPrefs and starts the win sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FlagCheckPoint : MonoBehaviour
{
    public Animator anim;
    public Transform savepoint;
    public bool winpoint;
    public int levelnum;
    public int worldnum;
    public AudioSource aud;
    // Start is called before the first frame update
    void Start()
    {
        if(aud != null)
        {
            aud.volume = PlayerPrefs.GetFloat("sfx", 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            if(winpoint)
            {
                // aud must be assigned on a win flag, since it is played here without a check.
                aud.Play();
                if(FindObjectOfType<BackGroundMusic>() != null)
                {
                    FindObjectOfType<BackGroundMusic>().MuteMusic();
                }
                // The key is world, number, dash, number: worldnum 2 and levelnum 3 give
                // "world2-3". It is set to 1 only when not already nonzero.
                string temp = "world" + worldnum.ToString()+"-"+levelnum.ToString();
                if (PlayerPrefs.GetInt(temp, 0) == 0)
                {
                    PlayerPrefs.SetInt(temp, 1);
                }
                collision.GetComponent<PlayerScript>().WinAnim();
            }
            // Once raised, the flag stays raised on later touches.
            if (!anim.GetBool("Trigger"))
            {
                anim.SetBool("Trigger", true);
            }
            if (!winpoint)
            {
                collision.GetComponent<PlayerScript>().savepoint = savepoint.position;
            }
        }
        else if (collision.gameObject.tag == "PlayerReplacement")
        {
            if (winpoint)
            {
                aud.Play();
                if (FindObjectOfType<BackGroundMusic>() != null)
                {
                    FindObjectOfType<BackGroundMusic>().MuteMusic();
                }
                string temp = "world" + worldnum.ToString() + "-" + levelnum.ToString();
                if (PlayerPrefs.GetInt(temp, 0) == 0)
                {
                    PlayerPrefs.SetInt(temp, 1);
                }
                collision.GetComponent<PlayerReplacement>().PlayerWin();
            }
            if (!anim.GetBool("Trigger"))
            {
                anim.SetBool("Trigger", true);
            }
            if (!winpoint)
            {
                // A replacement rider saves through the PlayerScript it references, so respawn
                // uses the same savepoint.
                collision.GetComponent<PlayerReplacement>().ps.savepoint = savepoint.position;
            }
        }
    }
}
