/*
 * Cycles through enableobjects, showing each one after its own maxtimer entry and hiding the one
 * before it.
 */
using UnityEngine;

public class TimeEnablegroup : MonoBehaviour
{
    public int count;
    public GameObject[] enableobjects;
    public float[] maxtimer;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < maxtimer[count])
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
            enableobjects[count].SetActive(true);
            // At count 0 the previous object is the last one, so with three objects the order is
            // show 0 hide 2, show 1 hide 0, show 2 hide 1.
            if (count - 1 >= 0)
            {
                enableobjects[count - 1].SetActive(false);
            }
            else
            {
                enableobjects[enableobjects.Length - 1].SetActive(false);
            }
            count++;
            if (count > enableobjects.Length - 1)
            {
                count = 0;
            }
        }
    }
}
