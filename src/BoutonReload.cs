/*
 * Draws the GUITexture as a width/14 square, a quarter side from the right edge and about 1.75
 * sides above the bottom.
 */
using UnityEngine;

public class BoutonReload : MonoBehaviour {

	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 14;
		Rect pos = new Rect(Screen.width - largeurBouton*1.25f,largeurBouton/4 + 1.5f*largeurBouton,largeurBouton, largeurBouton);
		guiTexture.pixelInset = pos;
	}
}
