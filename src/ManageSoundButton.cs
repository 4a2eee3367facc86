/*
 * Plays the beepFx clip on this object's AudioSource when one is assigned.
 */
using UnityEngine;

public class ManageSoundButton : MonoBehaviour {
	
	public AudioClip beepFx;

	public void playMachin()
	{
		if(beepFx)
		{
			audio.clip = beepFx;
			audio.Play();
		}
	}
}
