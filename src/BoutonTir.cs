/*
 * Draws the GUITexture as a width/9 square, one side above the bottom and one side in from the
 * right edge.
 */
using UnityEngine;

public class BoutonTir : MonoBehaviour {

	private int largeurBouton = 100;

	void Start () {
		largeurBouton = Screen.width / 9;
		Rect pos = new Rect(Screen.width - 2*largeurBouton ,largeurBouton,largeurBouton, largeurBouton);
		guiTexture.pixelInset = pos;
	}
}
