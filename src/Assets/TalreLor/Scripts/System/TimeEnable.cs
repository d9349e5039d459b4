/*
 * Waits maxtimer seconds, shows the enable objects for maxtimerwhenenabled seconds, hides them and
 * repeats; e.g. 2 and 1 give a 3 s cycle.
 */
using UnityEngine;

public class TimeEnable : MonoBehaviour
{
    public float timer;
    public float maxtimer;
    public float timerwhenenabled;
    public float maxtimerwhenenabled;
    public GameObject[] enable;
    public bool enabledbool;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < maxtimer)
        {
            timer += Time.deltaTime;
        }
        else
        {
            // enabledbool makes the activation run once per cycle, since timer stays at or above
            // maxtimer for the whole shown phase.
            if (!enabledbool)
            {
                foreach (var item in enable)
                {
                    item.SetActive(true);
                }
                enabledbool = true;
                timerwhenenabled = 0;
            }
            if (timerwhenenabled < maxtimerwhenenabled)
            {
                timerwhenenabled += Time.deltaTime;
            }
            else
            {
                foreach (var item in enable)
                {
                    item.SetActive(false);
                }
                enabledbool = false;
                // Resetting timer only here restarts the wait after the objects are hidden.
                timer = 0;
            }
        }
    }
}
