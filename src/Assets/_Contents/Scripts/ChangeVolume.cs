using UnityEngine;

public class ChangeVolume : MonoBehaviour
{
    public AudioSource aud;
    public AudioSource sfx;
    // Start is called before the first frame update
    void Start()
    {
        aud.volume = PlayerPrefs.GetFloat("Volume", 1f);
        sfx.volume = PlayerPrefs.GetFloat("sfx", 1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
