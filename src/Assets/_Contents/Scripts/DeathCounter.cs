/*
 * Shows the saved death count, for example "4x", and holds it for half a second. It then fades the
 * skull and text toward clear and hides itself once the skull is fully clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathCounter : MonoBehaviour
{
    public float count;
    public float spdfade;
    public Text textcount;
    public Image imgskull;
    // Start is called before the first frame update
    void Start()
    {
        textcount.text = PlayerPrefs.GetInt("DeathCounter", 0).ToString() + "x";
        count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(count < 0.5)
        {
            count += Time.deltaTime;
        }
        else
        {
            imgskull.color = Color.Lerp(imgskull.color, Color.clear, Time.deltaTime * spdfade);
            textcount.color = Color.Lerp(textcount.color, Color.clear, Time.deltaTime * spdfade);
            // Only the skull colour is tested; the text fades at the same rate alongside it.
            if(imgskull.color == Color.clear)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
