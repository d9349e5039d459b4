/*
 * Turns the object once toward the Euler angles in to, starting when the trigger area is first
 * occupied and carrying on after it empties; rotateend then halts it.
 */
using UnityEngine;

public class RotateOnTrigger : MonoBehaviour
{
    public TriggerArea triggerareascript;
    public float spd;
    public Vector3 to;
    public Vector3 startrot;
    public bool rotate;
    public bool rotateend;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (rotateend)
        {
            return;
        }
        if (triggerareascript.intriggerarea)
        {
            rotate = true;
        }

        if (rotate)
        {
            if (Vector3.Distance(transform.eulerAngles, to)> 0.01f)
            {
                // Closes a fraction spd*deltaTime of each Euler component's remaining gap, e.g. 5%
                // per frame at spd 3 and 60 fps.
                transform.eulerAngles = Vector3.Lerp(transform.rotation.eulerAngles, to, spd * Time.deltaTime);
            }
            else
            {
                transform.eulerAngles = to;
                rotateend = true;
            }
        }
    }
}
