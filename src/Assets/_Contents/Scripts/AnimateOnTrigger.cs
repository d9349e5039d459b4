using UnityEngine;
using UnityEngine.UI;

public class AnimateOnTrigger : MonoBehaviour
{
    public Animator anim;
    public TriggerArea triggerareascript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(triggerareascript.intriggerarea)
        {
            anim.SetBool("Trigger", true);
        }
    }
}
