/*
 * When an object tagged Player enters the trigger, hides the coin, adds one point and plays both
 * coin sounds.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {

	
	public AudioClip coinCollectedSound;
	
	protected void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == ("Player"))
		{
			gameObject.SetActive(false);
			MainController.Score();
			
			SoundController.PlaySound("coin");
			AudioSource.PlayClipAtPoint(coinCollectedSound, transform.position);			
		}
	}
}
