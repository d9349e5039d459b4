/*
 * Moves any Player or PlayerReplacement object that enters its trigger to teleportto, optionally
 * playing a sound set to the saved sfx volume (default 1).
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public Transform teleportto;
    AudioSource aud;
    public bool hasaud;
    // Start is called before the first frame update
    void Start()

    {
        // hasaud gates both this lookup and every Play call on entry.
        if (hasaud)
        {
            aud = GetComponent<AudioSource>();
            if (aud!=null)
            {
                aud.volume = PlayerPrefs.GetFloat("sfx", 1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.transform.position = teleportto.position;
            if (hasaud)
            {
                aud.Play();
            }
        }
        else if (collision.gameObject.tag == "PlayerReplacement")
        {
            // A PlayerReplacement's parent is moved, so the whole object it sits under is
            // relocated, not just this collider.
            collision.gameObject.transform.parent.position = teleportto.position;
            if (hasaud)
            {
                aud.Play();
            }

        }
    }
}
