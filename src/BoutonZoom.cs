/*
 * Draws the GUITexture as a width/14 square, a quarter side in from the right and bottom edges.
 */
using UnityEngine;

public class BoutonZoom : MonoBehaviour {
	
	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 14;
		Rect pos = new Rect(Screen.width - largeurBouton*1.25f,largeurBouton/4,largeurBouton, largeurBouton);
		guiTexture.pixelInset = pos;
	}
}
