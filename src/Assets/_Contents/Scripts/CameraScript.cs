using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public float xmin, xmax, ymin, ymax;
    public Transform player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float x = Mathf.Clamp(player.position.x, xmin, xmax);
        float y = Mathf.Clamp(player.position.y, ymin, ymax);
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
