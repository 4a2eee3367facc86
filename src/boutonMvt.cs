/*
 * Draws the GUITexture as a width/9 square, one side in from the left and bottom edges.
 */
using UnityEngine;

public class boutonMvt : MonoBehaviour {
	
	private int largeurBouton = 100;
	void Start () {
		largeurBouton = Screen.width / 9;
		Rect pos = new Rect(largeurBouton,largeurBouton,largeurBouton, largeurBouton);
		guiTexture.pixelInset = pos;
		
	}
	
}
