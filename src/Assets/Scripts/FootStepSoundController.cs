/*
 * Exposes static Play and Stop for the footstep audio on the single registered instance. The
 * AudioSource is fetched lazily from that instance, so Start must have set me before either call.
 */
using UnityEngine;

public class FootStepSoundController : MonoBehaviour {

	private static FootStepSoundController me;
	private static AudioSource sound;
	
	public static void Play()
	{
		if (sound == null)
		{
			sound = (AudioSource) me.gameObject.GetComponent(typeof(AudioSource));
		}
		
		sound.Play();
	}
	
	public static void Stop()
	{
		if (sound == null)
		{
			sound = (AudioSource) me.gameObject.GetComponent(typeof(AudioSource));
		}
		
		sound.Stop();
	}
	
	// Use this for initialization
	void Start () {
		me = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
