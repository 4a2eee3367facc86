/*
 * Draws the GUITexture as a width/14 square a quarter side above the bottom, its left edge three
 * sides from the right.
 */
using UnityEngine;

public class BoutonSprint : MonoBehaviour {

	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 14;
		Rect pos = new Rect(Screen.width - largeurBouton*3,largeurBouton/4,largeurBouton, largeurBouton);
		guiTexture.pixelInset = pos;
	}
}
