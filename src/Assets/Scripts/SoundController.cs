/*
 * Plays music and one-shot effects through the AudioSource on the main camera. The source is
 * fetched lazily on the first call to PlaySound or Play.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	private static AudioSource sound;
	
	public static void PlaySound(string soundName)
	{
		if (sound == null)
		{
			sound = (AudioSource) Camera.main.gameObject.GetComponent(typeof(AudioSource));
		}
		
		// Loads the clip by name under Audio/ in Resources, for example "coin" becomes Audio/coin.
		sound.PlayOneShot((AudioClip) Instantiate(Resources.Load("Audio/" + soundName)));
	}
	
	public static void Play()
	{
		if (sound == null)
		{
			sound = (AudioSource) Camera.main.gameObject.GetComponent(typeof(AudioSource));
		}
		
		sound.Play();
	}
	
	public static void Stop()
	{
		// Stop has no lazy lookup, so it relies on PlaySound or Play having run first.
		sound.Stop();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
