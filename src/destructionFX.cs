/*
 * Counts frames up to 100, enabling the collider after a random 10 to 39 frames and gravity after
 * twice that, and plays its audio on hard impacts.
 */
using UnityEngine;

public class destructionFX : MonoBehaviour {

	private int deltaTime;
	private int activation = Random.Range(10,40);
	public AudioClip sound;

	void OnCollisionEnter(Collision collision) {
		// Only impacts faster than 2 units per second play the sound.
		if(collision.relativeVelocity.magnitude > 2){
			audio.Play();		
		}
	}
	
	void Update () {
		if(deltaTime < 100){
			deltaTime += 1;
			if (deltaTime > activation)
			{
				collider.enabled =  true;
			}
			if(deltaTime > activation*2){
				rigidbody.useGravity = true;
			}
		}
	}
}
