using UnityEngine;

public class SelfActivate : MonoBehaviour
{
    public ParticleSystem[] ps;
    private int count;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Simulate()
    {
        foreach (var item in ps)
        {
            item.Simulate(10.0f);
            item.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (count == 1)
        {
            Simulate();
            gameObject.GetComponent<SelfActivate>().enabled = false;

        }
        if (count == 0)
        {
            count = 1;
        }
    }
}
