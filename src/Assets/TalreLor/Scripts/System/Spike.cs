/*
 * A hazard that kills the player or its replacement on contact and, while its trigger area is
 * occupied, can grow to popupscale or switch on enableobj. Objects in visibleineditor are hidden
 * at Start.
 */
using UnityEngine;

public class Spike : MonoBehaviour
{
    public bool popup;
    public bool gameobjectenable;
    public bool enableonce;
    public bool setparentnull;
    public TriggerArea triggerareascript;
    public Vector3 popupscale;
    public GameObject[] visibleineditor;
    public GameObject enableobj;

    // Start is called before the first frame update
    void Start()
    {
        if (visibleineditor.Length > 0)
        {
            for (int i = 0; i < visibleineditor.Length; i++)
            {
                visibleineditor[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (popup)
        {
            if (triggerareascript.intriggerarea)
            {
                // The scale is only set and never restored, so the spike stays popped up after the
                // area empties.
                transform.localScale = popupscale;
            }
        }

        if (gameobjectenable)
        {
            if (triggerareascript.intriggerarea)
            {
                if (setparentnull)
                {
                    // Detaching first stops enableobj from following this spike's transform.
                    enableobj.transform.SetParent(null);
                }
                enableobj.gameObject.SetActive(true);
                // With enableonce the flag is cleared, so later entries no longer touch enableobj.
                if (enableonce)
                {
                    gameobjectenable = false;
                }
            }

        }
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerScript>().Die();
        }
        else if (collision.gameObject.tag == "PlayerReplacement")
        {
            collision.gameObject.GetComponent<PlayerReplacement>().PlayerDie();
        }
    }
}
