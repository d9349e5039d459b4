using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
    AudioSource aud;
    public AudioClip[] clips;
    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        aud.volume = PlayerPrefs.GetFloat("sfx", 1f);
    }
    public void PlayAud()
    {
        aud.Play();
    }
    public void PlayThisAud(int i)
    {
        aud.clip = clips[i];
        aud.Play();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
