/*
 * Turns this UI element into a square one ninth of the screen width and puts its pivot 1.5 sides
 * from the right and bottom edges.
 */
using UnityEngine;

public class BoutonTirUI : MonoBehaviour {
	
	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 9;
		RectTransform rectTransform = (RectTransform)transform;
		rectTransform.sizeDelta = new Vector2 (largeurBouton, largeurBouton);
		rectTransform.position = new Vector2 ( Screen.width - largeurBouton*1.5f, largeurBouton*1.5f);
	}
}
