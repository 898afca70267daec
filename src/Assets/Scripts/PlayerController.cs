/*
 * Drives the player's jumping and animation states on a single static instance. Activate and
 * Deactivate set or clear the input delegate and the Die flag. While active, a click or tap jumps
 * only when grounded, and touching ground or a vehicle sets grounded again.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour
{
	
	public float jumpForce = 20000f;
	
	private delegate void UpdateDelegate ();
	
	private static PlayerController me;
	
	private Animator anim;
	private bool grounded;
	private Vector3 startingPosition;
	private UpdateDelegate updateDelegate;
	
	public static void Activate()
	{
		me.SetActive(true);
		
		me.anim.SetBool("Jumping", true);
	}
	
	public static void Deactivate()
	{
		me.SetActive(false);
	}
	
	private void SetActive(bool active)
	{
		if (active)
		{
			grounded = false;
			anim.enabled = true;
			// Reactivation puts the player back at the position captured in Start.
			transform.position = startingPosition;
			
			updateDelegate = UpdatePlayerInput;
			
			anim.SetBool("Die", false);
		}
		else
		{
			updateDelegate = null;
		
			anim.SetBool("Die", true);
		}
	}

	// Use this for initialization
	protected void Start ()
	{
		me = this;
		anim = (Animator) gameObject.GetComponent(typeof(Animator));
		anim.enabled = false;
		
		startingPosition = transform.position;
		
		grounded = false;
		updateDelegate = null;
	}
	
	// Update is called once per frame
	protected void Update ()
	{
		if (updateDelegate != null)
		{
			updateDelegate();
		}
	}
	
	private void UpdatePlayerInput()
	{
		// touch mobile & mouse click
		if (Input.GetKeyDown(KeyCode.Mouse0) && grounded)
		{
			// Cleared at once so repeated clicks cannot add more jump force before the next
			// collision lands the player.
			grounded = false;
			rigidbody.AddForce(new Vector3(0, jumpForce, 0));
			anim.SetBool("Jumping", true);
		}
	}
	
	
	protected void OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.tag == "Ground" || hit.gameObject.tag == "Vehicle")
		{
			grounded = true;
			anim.SetBool("Jumping", false);
		}
	}
	
	void FinishDieAnimation()
	{
		anim.enabled = false;
	}
}
