using UnityEngine;

/// <summary>
/// Plays the track asked for in askMusique (1 menu, 2 to 4 in a match) when it changes, at the
/// stored sound volume.
/// </summary>
public class GestionMusique : MonoBehaviour {

	public static int askMusique = 1;
	public AudioClip[] musiques;
	private int musiqueJouee;

	void Update () {
		if(askMusique != musiqueJouee)
		{
			musiqueJouee = askMusique;
			audio.clip = musiques[askMusique - 1];
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.Play();
		}
	}
}
