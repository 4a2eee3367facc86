/*
 * Turns this UI element into a square one fourteenth of the screen width and puts its pivot 0.75
 * sides from the right and bottom edges.
 */
using UnityEngine;

public class BoutonZoomUI : MonoBehaviour {
	
	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 14;
		RectTransform rectTransform = (RectTransform)transform;
		rectTransform.sizeDelta = new Vector2 (largeurBouton, largeurBouton);
		rectTransform.position = new Vector2 ( Screen.width - largeurBouton*0.75f, largeurBouton*0.75f);
	}
}
