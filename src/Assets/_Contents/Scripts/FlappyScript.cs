/*
 * Controls a rideable flying mount. Update mounts the player on entering the trigger area: the
 * player object is hidden and parented to the mount, a rider object is shown, and the control sets
 * are swapped. While mounted, h drives horizontal speed and Jump flaps upward. OffMount reverses
 * the swap and starts justjump, which blocks remounting for 0.2 seconds or until the player leaves
 * the trigger area.
 */
using UnityEngine;

public class FlappyScript : MonoBehaviour
{
	Rigidbody2D rb;
	public float spd;
	public float jumppower;
	public float h;
	public float lerpspd;
	public float maxvelocity;
	public float icefriction;
	public float mounttimer;

	public GameObject player;
	public Transform playertransform;
	public TriggerArea triggerscript;
	Animator anim;

	public bool onmount;
	public bool keyboard;
	public bool pressingmove;
	public bool onice;
	public bool justjump;
	public CircleCollider2D coll;

	public GameObject playercontrols;
	public GameObject flapcontrols;

	public AudioSource aud;

	// Start is called before the first frame update
	void Start()
	{
		keyboard = false;
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody2D>();

		if(aud != null)
        {
			aud.volume = PlayerPrefs.GetFloat("sfx", 1f);
		}
	}

	public void RightMove()
	{
		if (onmount)
		{
			Debug.Log("yea");
			h = 1;
			pressingmove = true;
		}
	}

	public void LeftMove()
	{
		if(onmount)
		{
			h = -1;
			pressingmove = true;
		}
	}

	/// <summary>
	/// On ice h is kept when input stops, so the mount slides while Update eases h toward zero.
	/// </summary>
	public void StopMove()
	{
		if(!onice)
		{
			Debug.Log("rer");
			h = 0;
		}
		pressingmove = false;
	}

	public void Jump()
	{
		if(onmount)
		{
			// Velocity is cleared first so every flap gives the same lift whatever the fall speed.
			rb.velocity = Vector2.zero;
			rb.AddForce(Vector2.up*jumppower);
			anim.SetTrigger("Flapping");
			aud.Play();
		}
	}

	public void OffMount()
    {
		mounttimer = 0;
		justjump = true;
		rb.velocity = Vector2.zero;
		Debug.Log("off");
		playercontrols.gameObject.SetActive(true);
		flapcontrols.gameObject.SetActive(false);
		onmount = false;
		player.SetActive(false);
		coll.enabled = true;
		// The player reappears where the rider was, unparented, and gets an extra jump to leave
		// the mount.
		playertransform.position = player.transform.position;
		playertransform.gameObject.SetActive(true);
		playertransform.SetParent(null);
		playertransform.gameObject.GetComponent<PlayerScript>().ExtraJump();

		//Do stuff when off the mount
		if (onice && !pressingmove)
		{
			h = Mathf.Lerp(h, 0, icefriction);
		}
		rb.velocity = new Vector2(h * spd, rb.velocity.y);
		if (h > 0)
		{
			transform.eulerAngles = Vector3.zero;
		}
		else if (h < 0)
		{
			transform.eulerAngles = Vector3.up * 180;
		}
	}
	// Update is called once per frame
	void Update()
	{
		if(PauseMenu.GameIsPaused)
        {
			return;
        }
		if(triggerscript.intriggerarea && !onmount && !justjump && !playertransform.gameObject.GetComponent<PlayerScript>().dead)
        {
			Debug.Log("on");
			StopMove();

			playercontrols.gameObject.SetActive(false);
			flapcontrols.gameObject.SetActive(true);
			playertransform.gameObject.GetComponent<PlayerScript>().StopMove();
			//On mount
			onmount = true;
			player.SetActive(true);
			coll.enabled = false;
			playertransform.position = player.transform.position;
			playertransform.gameObject.SetActive(false);
			playertransform.SetParent(gameObject.transform);
        }
		if(onmount)
        {
			//Do stuff when on the mount
			if (keyboard)
			{
				// a is checked before d, so holding both moves left.
				if (Input.GetKey("a"))
				{
					LeftMove();
				}
				else if (Input.GetKey("d"))
				{
					RightMove();
				}
				else if (Input.GetKey("d") == false && Input.GetKey("a") == false)
				{
					StopMove();
				}
				if (Input.GetKeyDown("w"))
				{
					Jump();
				}
				if (Input.GetKeyDown("f"))
				{
					OffMount();
				}
			}
			
			if (!onice || pressingmove)
			{
				rb.velocity = new Vector2(h * spd, rb.velocity.y);
			}
			else
			{
				// With icefriction 0.1, h goes from 1 to 0.9, then 0.81, one step per frame.
				h = Mathf.Lerp(h, 0, icefriction);
				rb.velocity = new Vector2(h * spd, rb.velocity.y);
			}

			// Facing only flips when h is nonzero, so the last direction is kept at rest.
			if (h > 0)
			{
				transform.eulerAngles = Vector3.zero;
			}
			else if (h < 0)
			{
				transform.eulerAngles = Vector3.up * 180;
			}
		}
		if(justjump)
        {
			mounttimer += Time.deltaTime;
			// justjump ends after 0.2 seconds or once the player leaves the trigger area,
			// whichever comes first.
			if(mounttimer >= 0.2f || !triggerscript.intriggerarea)
            {
				justjump = false;
            }
        }
	}
}
