/*
 * Shows or hides the panel and stops or restores time, recording the state in a static flag that
 * all instances share.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused;
    public GameObject pausemenu;

    public void Pause()
    {
        pausemenu.SetActive(true);
        Time.timeScale = 0;
        GameIsPaused = true;
    }

    public void Resume()
    {
        pausemenu.SetActive(false);
        Time.timeScale = 1;
        GameIsPaused = false;
    }
}
