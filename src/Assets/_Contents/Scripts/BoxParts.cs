using UnityEngine;

public class BoxParts : MonoBehaviour
{
    Rigidbody2D rb;
    public Vector2 force;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        AddForce();
    }

    public void AddForce()
    {
        rb.AddForce(force);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
