using UnityEngine;

/*
 * If the player collides with the vehicle the game is over
 */
public class VehicleTriggerController : MonoBehaviour
{
	public AudioClip gameOverSound;
	
	protected void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == ("Player"))
		{
			// Each entry by the player ends the game and plays the clip at the vehicle.
			MainController.GameOver();
			
			AudioSource.PlayClipAtPoint(gameOverSound, transform.position);
		}
	}
}
