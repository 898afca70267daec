using UnityEngine;

public class SoundController : MonoBehaviour {

	private static AudioSource sound;
	
	public static void PlaySound(string soundName)
	{
		if (sound == null)
		{
			GameObject mainCamera = Camera.main.gameObject;
			sound = (AudioSource) mainCamera.GetComponent(typeof(AudioSource));
		}
		
		AudioClip myAudio = (AudioClip) Instantiate(Resources.Load("Audio/" + soundName));
		sound.PlayOneShot(myAudio);
	}
	
	public static void Play()
	{
		if (sound == null)
		{
			GameObject mainCamera = Camera.main.gameObject;
			sound = (AudioSource) mainCamera.GetComponent(typeof(AudioSource));
		}
		
		sound.Play();
	}
	
	public static void Stop()
	{
		sound.Stop();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
