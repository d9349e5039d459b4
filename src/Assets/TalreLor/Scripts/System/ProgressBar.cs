/*
 * Draws a horizontal level map: each checkpoint object except the last gets a marker image. Each
 * marker, and the player head every frame, is placed by dividing its world x by the span between
 * the first and last checkpoint and mapping that to local x from -375 to 375. The "Map" pref
 * chooses which of the close and open objects shows at start.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public GameObject checkpointimageprefab;
    public RectTransform goldflag;
    public RectTransform playerhead;
    RectTransform[] flags;

    public GameObject[] flagsobjects;
    public Transform player;
    public Transform parent;
    public GameObject close;
    public GameObject open;
    void Start()
    {
        if (PlayerPrefs.GetInt("Map") == 0)
        {
            close.gameObject.SetActive(true);
            open.gameObject.SetActive(false);
        }
        RectTransform[] flags = new RectTransform[flagsobjects.Length - 1];
        for (int i = 0; i < flagsobjects.Length - 1; i++)
        {
            flags[i] = Instantiate(checkpointimageprefab).GetComponent<RectTransform>();
            flags[i].SetParent(parent, false);

            float progress = flagsobjects[i].transform.position.x / (flagsobjects[flagsobjects.Length - 1].transform.position.x - flagsobjects[0].transform.position.x);
            // Example with the first checkpoint at x 0 and the last at 100: a checkpoint at 50
            // gives progress 0.5 and local x 0, the bar's centre.
            flags[i].localPosition = new Vector3(-375 + 750 * progress, 16.2f, 0);
        
        }

    }

    public void CloseMap()
    {
        PlayerPrefs.SetInt("Map", 0);
    }
    public void OpenMap()
    {
        PlayerPrefs.SetInt("Map", 1);
    }
    /// <summary>
    /// LateUpdate places the head after the player has moved that frame.
    /// </summary>
    void LateUpdate()
    {
        float progress = player.position.x / (flagsobjects[flagsobjects.Length - 1].transform.position.x - flagsobjects[0].transform.position.x);
        playerhead.localPosition = new Vector3(-375 + 750 * progress, 10.7f, 0);
    }
}
