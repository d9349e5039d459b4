using UnityEngine;

public class SelfDeactivate : MonoBehaviour
{
    public float timer;
    public float maxtimer;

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
            gameObject.SetActive(false);
        }

    }
}
