using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetSpawn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("DeathCounter", 0);
        PlayerPrefs.SetFloat("spawnx", 0);
        PlayerPrefs.SetFloat("spawny", 0);
        PlayerPrefs.SetInt("Room",0);
    }

    public void LoadScene(int level)
    {
        SceneManager.LoadScene(level);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
