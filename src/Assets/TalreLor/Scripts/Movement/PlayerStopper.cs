/*
 * Pauses and resumes player control around a scripted sequence: PlayerDisable halts and disables
 * PlayerScript, and PlayerEnable restores it while handing animation from anim1 to anim2 and
 * enabling the boss.
 */
using UnityEngine;

public class PlayerStopper : MonoBehaviour
{
    public PlayerScript ps;
    public Animator anim1;
    public Animator anim2;
    public PirateBoss piratescript;
    public GameObject parachute;
    public GameObject wall;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void PlayerDisable()
    {
        ps.StopMove();
        ps.StopRun();
        ps.VelocityZero();
        // Forced true before the script is disabled, since nothing here updates it afterwards.
        ps.anim.SetBool("grounded", true);
        ps.enabled = false;
    }
    public void PlayerEnable()
    {
        ps.enabled = true;
        anim1.enabled = false;
        anim2.enabled = true;
        piratescript.enabled = true;
        parachute.SetActive(false);
        wall.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
