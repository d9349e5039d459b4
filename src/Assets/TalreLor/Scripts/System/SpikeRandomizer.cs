using UnityEngine;

public class SpikeRandomizer : MonoBehaviour
{
    public Transform[] spikes;
    public float maxleft;
    public float maxright;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < spikes.Length; i++)
        {
            spikes[i].position = new Vector3(Random.Range(maxleft, maxright), spikes[i].position.y);
        }
    }

    public void ReRandomSpike()
    {
        for (int i = 0; i < spikes.Length; i++)
        {
            spikes[i].position = new Vector3(Random.Range(maxleft, maxright), spikes[i].position.y);
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
