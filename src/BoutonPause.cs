/*
 * Draws the attached GUITexture as a width/14 square, a quarter side in from the left and top
 * edges.
 */
using UnityEngine;

public class BoutonPause : MonoBehaviour {

	private int largeurBouton = 100;

	void Start () {
		largeurBouton = Screen.width / 14;
		Rect pos = new Rect(largeurBouton/4,Screen.height  - largeurBouton*1.25f,largeurBouton, largeurBouton);
		guiTexture.pixelInset = pos;
	}
}
