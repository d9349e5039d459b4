/*
 * Lowers the source's volume by step each time DecreaseVolume runs.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour
{
    public AudioSource aud;
    public float step;

    public void DecreaseVolume()
    {
        aud.volume -= step;
    }
}
