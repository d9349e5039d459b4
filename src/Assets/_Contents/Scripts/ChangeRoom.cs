/*
 * Shows one room at a time, chosen by the saved Room index, and Next advances that index; at start
 * the player is sent to tr's position.
 */
using UnityEngine;

public class ChangeRoom : MonoBehaviour
{
    public GameObject[] rooms;
    public Transform tr;
    public PlayerScript ps;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt("Room").ToString());
        ps.savepoint = tr.position;
        ps.GoToSave();
        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].SetActive(false);
        }

        // Room defaults to 0 when unset and must be a valid index into rooms.
        rooms[PlayerPrefs.GetInt("Room")].SetActive(true);
        
    }

    public void Next()
    {
        Debug.Log(PlayerPrefs.GetInt("Room").ToString());
        rooms[PlayerPrefs.GetInt("Room")].SetActive(false);
        PlayerPrefs.SetInt("Room",PlayerPrefs.GetInt("Room")+1);

        rooms[PlayerPrefs.GetInt("Room")].SetActive(true);
    }

    
    // Update is called once per frame
    void Update()
    {
        
    }
}
