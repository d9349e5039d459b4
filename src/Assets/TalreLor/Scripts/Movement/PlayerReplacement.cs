/*
 * Puts the player back at this object's position, unparented and active, hides this object, then
 * runs the player's death or win.
 */
using UnityEngine;

public class PlayerReplacement : MonoBehaviour
{
    public PlayerScript ps;

    public void PlayerDie()
    {
        PlayerBack();
        ps.Die();
    }

    public void PlayerWin()
    {
        PlayerBack();
        ps.WinAnim();
    }

    void PlayerBack()
    {
        ps.transform.SetParent(null);
        ps.transform.position = transform.position;
        ps.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
