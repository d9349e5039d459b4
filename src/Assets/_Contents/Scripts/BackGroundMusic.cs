/*
 * Plays background music that survives scene loads, choosing a clip from the active scene's build
 * index, and can be muted for a short time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackGroundMusic : MonoBehaviour
{
    public AudioSource aud;
    public AudioClip[] audclips;
    public AudioClip[] winclip;
    BackGroundMusic[] music;
    
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        aud.volume = PlayerPrefs.GetFloat("Volume", 1f);
        music = FindObjectsOfType<BackGroundMusic>();
        // Keeps one music object when a persisted one meets a scene's own copy: with more than one
        // found, the second in the returned array is destroyed.
        if(music.Length > 1)
        {
            Destroy(music[1].gameObject);
        }
        // Build indices 7 to 12 use clip 1; index 13 and above is overwritten with clip 0; lower
        // indices keep the assigned clip.
        if(SceneManager.GetActiveScene().buildIndex > 6)
        {
            AudChangeClip(1);
            if(SceneManager.GetActiveScene().buildIndex > 12)
            {
                AudChangeClip(0);
            }
            if(aud.isActiveAndEnabled && !aud.isPlaying)
            {
                aud.Play();
            }
            
        }
    }
    public void MuteMusic()
    {
        aud.enabled = false;
    }

    public void EnableMusic()
    {
        aud.enabled = true;
    }

    public void AudChangeClip(int x)
    {
        aud.clip = audclips[x];
    }
    // Update is called once per frame
    void Update()
    {
        // While muted, EnableMusic is scheduled two seconds out, so a MuteMusic call only silences
        // music for about that long.
        if(!aud.enabled)
        {
            Invoke("EnableMusic", 2);
        }
    }
}
