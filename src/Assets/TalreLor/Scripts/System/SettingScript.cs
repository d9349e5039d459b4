using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour
{
    public Slider sld;
    public Slider sldsfx;
    public AudioSource aud;
    // Start is called before the first frame update
    void Start()
    {
        sld.value = PlayerPrefs.GetFloat("Volume", 1);
        sldsfx.value = PlayerPrefs.GetFloat("sfx", 1);
    }

    public void ChangeVolume()
    {
        aud.volume = sld.value;
        PlayerPrefs.SetFloat("Volume", sld.value);
    }
    public void ChangeVolumeSfx()
    {
        PlayerPrefs.SetFloat("sfx", sldsfx.value);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
