/*
 * Shows the enable objects and hides the disable objects when the trigger area becomes occupied,
 * and with switchback reverses both when it empties.
 */
using UnityEngine;

public class TriggerEnableDisable : MonoBehaviour
{
    public GameObject[] enable;
    public GameObject[] disable;
    public TriggerArea inarea;
    public bool switchback;
    public bool activated;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (inarea.intriggerarea)
        {
            // activated makes the switch fire once per entry rather than on every frame the area
            // stays occupied.
            if (!activated)
            {
                for (int i = 0; i < enable.Length; i++)
                {
                    enable[i].SetActive(true);
                }
                for (int i = 0; i < disable.Length; i++)
                {
                    disable[i].SetActive(false);
                }
                activated = true;
            }

        }
        else
        {
            // Without switchback, activated stays true, so the change is permanent and later
            // entries do nothing.
            if (activated&& switchback)
            {
                for (int i = 0; i < enable.Length; i++)
                {
                    enable[i].SetActive(false);
                }
                for (int i = 0; i < disable.Length; i++)
                {
                    disable[i].SetActive(true);
                }
                activated = false;
            }

        }

    }
}
